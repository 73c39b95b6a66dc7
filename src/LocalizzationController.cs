using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's localized strings. The language follows the device: Italian devices get "it", all
/// others "en". Strings come from Resources/Localization/{lang}.txt, one key=value a line.
/// </summary>
public class LocalizzationController : MonoBehaviour
{
    /// <summary>
    /// The controller of the current scene, set in its Awake.
    /// </summary>
    public static LocalizzationController Instance { get; private set; }

    private Dictionary<string, string> strings;

    public string Lang
    {
        get { return Application.systemLanguage == SystemLanguage.Italian ? "it" : "en"; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The string for key in the current language, with args put in its {0}, {1}... places. An
    /// unknown key gives the key itself.
    /// </summary>
    public string Get(string key, params object[] args)
    {
        string value;
        if (!Strings().TryGetValue(key, out value))
        {
            Debug.Log("LocalizzationController - missing key: " + key);
            return key;
        }

        return string.Format(value, args);
    }

    /// <summary>
    /// Loaded on first use.
    /// </summary>
    private Dictionary<string, string> Strings()
    {
        if (strings == null)
        {
            strings = Parse(Resources.Load<TextAsset>("Localization/" + Lang).text);
        }

        return strings;
    }

    /// <summary>
    /// Splits at the first '=', so values may hold '='. Blank lines and lines starting with '#' are
    /// skipped.
    /// </summary>
    private static Dictionary<string, string> Parse(string text)
    {
        var result = new Dictionary<string, string>();

        foreach (string rawLine in text.Split('\n'))
        {
            string line = rawLine.TrimEnd('\r');
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
            {
                continue;
            }

            int separator = line.IndexOf('=');
            if (separator <= 0)
            {
                continue;
            }

            result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
        }

        return result;
    }
}
