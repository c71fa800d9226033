// Stand-in for the string decoder of the obfuscated files (spelling StringLiterals.StringTable). The
// hidden strings stay hidden: every call returns its argument as it is (a number as its digits).
namespace StringLiterals
{
    internal static class StringTable
    {
        public static string Get(int id) => id.ToString();
        public static string GetString(int id) => id.ToString();
    }
}
