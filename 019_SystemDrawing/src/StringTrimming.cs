/*
 * Text trimming choices, from None at zero through three ellipsis forms.
 */
namespace System.Drawing
{
    public enum StringTrimming
    {
        None,
        Character,
        Word,
        EllipsisCharacter,
        EllipsisWord,
        EllipsisPath
    }
}
