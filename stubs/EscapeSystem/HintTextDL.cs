// Stand-in for the maker's EscapeSystem.HintTextDL, the hint text download (no server here): it loads from what the host gave it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
    public class HintTextDL : MonoBehaviour
    {
        // The host's texts: stage -> file -> (key -> text).
        public static readonly Dictionary<int, Dictionary<string, Dictionary<string, string>>> Texts =
            new Dictionary<int, Dictionary<string, Dictionary<string, string>>>();

        public static void Set(int stage, string file, string key, string text)
        {
            if (!Texts.ContainsKey(stage)) Texts[stage] = new Dictionary<string, Dictionary<string, string>>();
            if (!Texts[stage].ContainsKey(file)) Texts[stage][file] = new Dictionary<string, string>();
            Texts[stage][file][key] = text;
        }

        readonly Dictionary<string, string> loaded = new Dictionary<string, string>();

        // Replaces what was loaded with the fields of the named files of that stage.
        public IEnumerator Init(int stage, string[] files)
        {
            loaded.Clear();
            Dictionary<string, Dictionary<string, string>> byFile;
            if (Texts.TryGetValue(stage, out byFile))
            {
                foreach (string f in files)
                {
                    Dictionary<string, string> fields;
                    if (byFile.TryGetValue(f, out fields))
                        foreach (KeyValuePair<string, string> kv in fields) loaded[kv.Key] = kv.Value;
                }
            }
            yield break;
        }

        // Empty when nothing loaded holds the key.
        public string GetData(string key)
        {
            string s;
            return loaded.TryGetValue(key, out s) ? s : string.Empty;
        }
    }
}
