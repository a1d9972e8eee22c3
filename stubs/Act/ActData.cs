// Stand-in for the maker's framework's Act.ActData, settings the server sends (no server here): values the host or a test sets.
using System.Collections.Generic;

namespace Act
{
    public static class ActData
    {
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public static void Set(string key, object value) { Values[key] = value == null ? string.Empty : value.ToString(); }

        // 0 when unset or not a number.
        public static int GetInt(string key)
        {
            string s;
            int n;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out n) ? n : 0;
        }

        // Empty when unset.
        public static string GetString(string key)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : string.Empty;
        }
    }
}
