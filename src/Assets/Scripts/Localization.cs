/*
 * Translates keys to text from the Localization text resource, which is read into a dictionary on
 * the first lookup; a key not found returns itself, and GetFormatString fills the text's
 * placeholders with string.Format.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言文本
/// </summary>
public class Localization : Singleton<Localization>
{
    private Dictionary<string, string> stringDic;

    public string GetString(string key)
    {
        if (stringDic == null)
        {
            // A missing resource leaves an empty, non-null dictionary, so no reload is tried
            // later.
            LoadStrings();
        }
        string value = null;
        if (stringDic.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    public string GetFormatString(string key, params object[] args)
    {
        return string.Format(GetString(key), args);
    }

    void LoadStrings()
    {
        stringDic = new Dictionary<string, string>();
        TextAsset textAsset = Resources.Load<TextAsset>("Localization");
        if (textAsset == null)
        {
            Debug.LogError("Localization text not found");
            return;
        }
        string[] lines = textAsset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            int index = line.IndexOf('=');
            // Skips lines without '=' or with an empty key; "a=b=c" gives key a and value b=c, and
            // a repeated key keeps its last value.
            if (index < 1)
            {
                continue;
            }
            string key = line.Substring(0, index).Trim();
            string value = line.Substring(index + 1).Trim();
            stringDic[key] = value;
        }
    }
}
