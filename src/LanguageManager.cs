using System.Collections.Generic;
using UnityEngine;
using App;

/// <summary>
/// The screens' texts, read once from the key=value resource named for GlobalState.UiLanguage. A
/// key the file lacks comes back as itself.
/// </summary>
public class LanguageManager
{
    private static Dictionary<string, string> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset file = Resources.Load(GlobalState.UiLanguage.ToString(), typeof(TextAsset)) as TextAsset;
            foreach (string line in file.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
