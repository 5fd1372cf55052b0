// Stand-in for NGUI's Localization: reads Resources' Localization CSV (KEY,English,Russian,...) once.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    /// <summary>
    /// In this stub, language is a plain field. In NGUI it is a property whose setter loads the
    /// chosen language and stores it in PlayerPrefs.
    /// </summary>
    public static string language = "English";

    static List<string> mLanguages;
    static Dictionary<string, List<string>> mDictionary;

    public static string Get(string key)
    {
        if (mDictionary == null) Load();
        int col = mLanguages.IndexOf(language);
        List<string> row;
        if (key != null && col > 0 && mDictionary.TryGetValue(key, out row) && col < row.Count && row[col] != "")
            return row[col];
        return key;
    }

    static void Load()
    {
        mLanguages = new List<string>();
        mDictionary = new Dictionary<string, List<string>>();
        var asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        var rows = ReadCsv(asset.text.TrimStart('\uFEFF'));
        mLanguages = rows[0];
        for (int i = 1; i < rows.Count; i++)
            if (rows[i][0] != "") mDictionary[rows[i][0]] = rows[i];
    }

    static List<List<string>> ReadCsv(string s)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',' || c == '\n')
            {
                row.Add(field.ToString());
                field.Clear();
                if (c == '\n') { rows.Add(row); row = new List<string>(); }
            }
            else if (c != '\r') field.Append(c);
        }
        row.Add(field.ToString());
        rows.Add(row);
        return rows;
    }
}
