/*
 * Three int-backed run modes, numbered 0 to 2 in declared order.
 */
namespace App.Modes
{
  internal enum RunMode : int
  {
    /// <summary>
    /// Zero, so default(RunMode) is Idle.
    /// </summary>
    Idle,
    Active,
    Paused
  }
}
