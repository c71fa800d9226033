// Stand-in for the string decoder of the obfuscated files (spelling EncodedText). The hidden
// strings stay hidden: every call returns its argument unchanged.
internal static class EncodedText
{
    public static string il(string s) => s;
}
