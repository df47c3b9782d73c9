/*
 * Looks up translated texts by key. Each language's table is parsed once from a key=value text
 * resource and then cached, and a missing language falls back to English.
 */
using UnityEngine;
using System.Collections.Generic;

public static class XLocalization
{
    static Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Uses the system language's enum name, such as "German", as the table name. A null key or a
    /// key missing from the table gives null.
    /// </summary>
    public static string Get(GameObject g, string key)
    {
        string text;
        if (key != null && Table(Application.systemLanguage.ToString()).TryGetValue(key, out text))
            return text;
        return null;
    }

    static Dictionary<string, string> Table(string language)
    {
        Dictionary<string, string> table;
        if (tables.TryGetValue(language, out table))
            return table;
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + language);
        if (asset == null)
        {
            // A missing resource reuses the English table, so both languages share one cached
            // dictionary. If English itself is missing, the table is empty.
            table = language == "English" ? new Dictionary<string, string>() : Table("English");
        }
        else
        {
            table = new Dictionary<string, string>();
            // A leading byte-order mark and trailing carriage returns are stripped. The key ends
            // at the first '=', so "a=b=c" maps "a" to "b=c". Lines without '=' are skipped, and a
            // later duplicate key wins.
            foreach (string raw in asset.text.TrimStart('\uFEFF').Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                int i = line.IndexOf('=');
                if (i < 0)
                    continue;
                table[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
        // Caching here means each resource is loaded at most once.
        tables[language] = table;
        return table;
    }
}
