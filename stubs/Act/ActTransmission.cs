// Stand-in for the maker's framework's ActTransmission, logs sent to its server (no server here): it prints and sends nothing.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ActTransmission
{
    public class PostData
    {
        public string key;
        public object value;

        public PostData(string key, object value) { this.key = key; this.value = value; }

        public override string ToString() { return key + " " + value; }
    }

    public static class DataTransmission
    {
        // What was "sent", for the tests, e.g. "clearstage 3".
        public static readonly List<string> Sent = new List<string>();

        public static IEnumerator LogToServer(PostData data)
        {
            Sent.Add(data.ToString());
            Debug.Log("server: " + data);
            yield break;
        }
    }
}
