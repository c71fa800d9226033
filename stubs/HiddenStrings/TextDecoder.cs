// Stand-in for the string decoder of the obfuscated files (spelling TextDecoder). The hidden
// strings stay hidden: every call returns its argument unchanged.
internal static class TextDecoder
{
    public static string il(string s) => s;
}
