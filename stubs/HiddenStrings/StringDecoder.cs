// Stand-in for the string decoder of the obfuscated files (spelling StringDecoder). The hidden
// strings stay hidden: every call returns its argument unchanged.
internal static class StringDecoder
{
    public static string Decode(string s) => s;
    public static string gf(string s) => s;
    public static string hu(string s) => s;
    public static string ia(string s) => s;
    public static string ig(string s) => s;
    public static string ii(string s) => s;
    public static string io(string s) => s;
    public static string iy(string s) => s;
}
