// Stand-in for the maker's framework's ServerExamination, which knows the server's address (no server here).
public static class ServerExamination
{
    // Environment variable ESCAPE_SERVER_URL overrides the default.
    public static string BaseURL = System.Environment.GetEnvironmentVariable("ESCAPE_SERVER_URL") ?? "http://localhost/";
}
