/*
 * Defines five internal levels, Zero to Four, valued 0 to 4 by default.
 */
using System.Runtime.CompilerServices;
namespace App.Levels
{
	internal enum Level
	{
		Zero,
		One,
		Two,
		Three,
		Four
	}
}
