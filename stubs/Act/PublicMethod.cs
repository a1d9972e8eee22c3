// Stand-in for the maker's framework's PublicMethod helpers.
public static class PublicMethod
{
    public static string StringBuild(params string[] parts) { return string.Concat(parts); }
}
