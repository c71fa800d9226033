/*
 * Six named print-job phases, numbered 0 to 5 in order.
 */
namespace PrintPhases
{
    internal enum PrintPhase
    {
        /// <summary>
        /// Zero, so an unassigned PrintPhase value defaults to Ready.
        /// </summary>
        Ready = 0,
        Preparing = 1,
        Printing = 2,
        Paused = 3,
        Completed = 4,
        Cancelled = 5,
    }
}
