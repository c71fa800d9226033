// Stand-in for the string decoder of the obfuscated files (spelling StringTable.StringLookup, called
// by the chart editor). It stands in the editor's namespace, so that files which call another
// decoder spelled StringTable (StringLiterals.StringTable) keep finding theirs. The hidden strings
// stay hidden: every call returns its argument, a number as its digits.
namespace ChartEditor
{
    internal static class StringTable
    {
        internal static class StringLookup
        {
            public static string UxwQhqoNJ0S(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
