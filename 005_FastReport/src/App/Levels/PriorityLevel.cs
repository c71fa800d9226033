/*
 * Defines four priority levels, ordered by integer value from 0 to 3.
 */
namespace App.Levels
{
    internal enum PriorityLevel
    {
        Low = 0,
        Normal = 1,
        High = 2,
        Critical = 3,
    }
}
