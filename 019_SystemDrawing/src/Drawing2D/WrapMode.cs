/*
 * Tiling and flipping choices for brushes, with Clamp last at four.
 */
namespace System.Drawing.Drawing2D
{
    public enum WrapMode
    {
        Tile,
        TileFlipX,
        TileFlipY,
        TileFlipXY,
        Clamp
    }
}
