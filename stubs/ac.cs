// Stand-in for the program's hidden-string store and its initializer, which are not part of
// this code: ac.zt(N) returns N as text and decodes nothing; ae.aaa() does nothing.
internal static class ac
{
    internal static string zt(int n)
    {
        return n.ToString();
    }
}

internal static class ae
{
    internal static void aaa()
    {
    }
}
