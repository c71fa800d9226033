/*
 * Defines four ordered stages, valued one through four.
 */
namespace App.Progress
{
    internal enum Stage
    {
        /// <summary>
        /// Starts at one, so the default value zero names no stage.
        /// </summary>
        Initial = 1,
        Intermediate = 2,
        Advanced = 3,
        Final = 4,
    }
}
