// Stand-in for the maker's framework's Crypt: it decodes nothing and returns the stored value unchanged.
public static class Crypt
{
    public static string Decrypt(string value) { return value; }
}
