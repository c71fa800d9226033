// Stand-in for the string decoder of the obfuscated files (spelling EncodedStrings). The hidden
// strings stay hidden: every call returns its argument unchanged.
internal static class EncodedStrings
{
    public static string gv(string s) => s;
}
