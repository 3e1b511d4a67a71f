// Stand-in for the Ly SDK (welvabex): LyAnalytics. Events are recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace welvabex
{
    public static class LyAnalytics
    {
        public class Record
        {
            /// <summary>"eventNum", "eventValue", "startLevel" or "finishLevel".</summary>
            public string kind;
            public string name;
            public Dictionary<string, string> data;
            public int value;
            public string detail;

            public override string ToString()
            {
                string text = kind + " " + name;
                if (data != null && data.Count > 0)
                {
                    List<string> pairs = new List<string>();
                    foreach (KeyValuePair<string, string> pair in data)
                    {
                        pairs.Add(pair.Key + "=" + pair.Value);
                    }
                    text += " {" + string.Join(", ", pairs) + "}";
                }
                if (kind == "eventValue")
                {
                    text += " value=" + value;
                }
                if (!string.IsNullOrEmpty(detail))
                {
                    text += " " + detail;
                }
                return text;
            }
        }

        /// <summary>Every event sent, oldest first.</summary>
        public static readonly List<Record> events = new List<Record>();

        public static void eventNum(string name)
        {
            Add(new Record { kind = "eventNum", name = name });
        }

        public static void eventNum(string name, Dictionary<string, string> data)
        {
            Add(new Record { kind = "eventNum", name = name, data = Copy(data) });
        }

        public static void eventValue(string name, Dictionary<string, string> data, int value)
        {
            Add(new Record { kind = "eventValue", name = name, data = Copy(data), value = value });
        }

        public static void startLevel(string level)
        {
            Add(new Record { kind = "startLevel", name = level });
        }

        public static void finishLevel(string level, string info)
        {
            Add(new Record { kind = "finishLevel", name = level, detail = info });
        }

        private static Dictionary<string, string> Copy(Dictionary<string, string> data)
        {
            return data == null ? null : new Dictionary<string, string>(data);
        }

        private static void Add(Record record)
        {
            events.Add(record);
            Debug.Log("[LyAnalytics] " + record);
        }
    }
}
