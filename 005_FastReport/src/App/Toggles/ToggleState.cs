/*
 * Two int-backed toggle values: Off is 0, On is 1.
 */
namespace App.Toggles
{
  internal enum ToggleState : int
  {
    /// <summary>
    /// Zero, so an unset ToggleState reads as Off.
    /// </summary>
    Off,
    On
  }
}
