/*
 * Array, list, string and bit helpers, plus a struct that carries three strings to native code.
 * Each helper works only on its arguments and shares no state, so calls can come in any order. The
 * bit helpers treat an int as 32 raw bits.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace ArrayUtilities
{
 internal static class ArrayHelpers {
  /// <summary>
  /// Copies s[srcIdx..dstIdx) into dst starting at index count, so srcIdx 2, dstIdx 5 and count 0
  /// fill dst[0..2]. count is a by-value parameter, so the caller's variable is unchanged.
  /// </summary>
  [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void CopyStringToChars(string s, int srcIdx, int dstIdx, char[] dst, int count) {
   for (int i = srcIdx; i < dstIdx; i++) {
   dst[count] = s[i];
   count++;
  }
 }
 /// <summary>
 /// Adds new T instances or removes items from the end until Count equals value.
 /// </summary>
 [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void ResizeList<T>(IList<T> list, int value)where T : new() {
  while (value > list.Count) {
   list.Add(Activator.CreateInstance<T>());
  }
  while (value < list.Count) {
   list.RemoveAt(list.Count - 1);
  }
 }
 [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static string[] ToStringArray(ICollection<string> keysColl) {
  var cnt = new string[keysColl.Count];
  keysColl.CopyTo(cnt, 0);
  return cnt;
 }
 [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static string JoinWithSeparator<T>(string separator, IEnumerable<T> values) {
  var sb = new StringBuilder();
  separator = separator ?? string.Empty;
  if (values != null) {
   foreach (T value in values) {
   sb.Append(value);
   sb.Append(separator);
  }
  // Removes the trailing separator, so {"a","b"} with "," gives "a,b," and then "a,b". The length
  // check skips this when nothing was appended.
  if (sb.Length > 0) sb.Length -= separator.Length;
 }
 return sb.ToString();
}
[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void FillArray<T>(T[] array, T value) {
 for (int i = 0; i < array.Length; i++) {
  array[i] = value;
 }
}
[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void FillRange<T>(T[] array, int index, int count, T value) {
 // Writes positions index through index+count-1, so a count of 0 writes nothing.
 for (int i = index; i < index + count; i++) {
  array[i] = value;
 }
}
[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static string ToBinaryString(int x) {
 char[] chars = new char[32];
 int pos = 0;
 while (x != 0) {
  chars[pos++] = (x & 1) == 1 ? '1' : '0';
  // The unsigned shift brings in zeros, so a negative input also reaches zero within 32 steps. The
  // bits of 6 come out as 0,1,1 and are reversed to "110"; an input of 0 gives an empty string.
  x = (int)((uint)x >> 1);
 }
 Array.Reverse(chars, 0, pos);
 return new string(chars, 0, pos);
}
[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static int CountSetBits(int x) {
 int setbits = 0;
 while (x != 0) {
  // Each pass clears the lowest set bit, so 12 (1100) takes two passes and -1 takes 32.
  x &= x - 1;
  setbits++;
 }
 return setbits;
}
}
}
namespace Interop {
internal struct NativeStringTriple {
 /// <summary>
 /// Each field is marshaled as a pointer to a null-terminated UTF-16 string.
 /// </summary>
 [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string FirstText;
 [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string SecondText;
 [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]public string ThirdText;
}
}
