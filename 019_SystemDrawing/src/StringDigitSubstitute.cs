/*
 * Digit substitution choices, with User at zero.
 */
namespace System.Drawing
{
    public enum StringDigitSubstitute
    {
        User,
        None,
        National,
        Traditional
    }
}
