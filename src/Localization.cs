using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class Localization : MonoBehaviour, ILocalizationProvider, ILocalizationLoader
{
    private static string LANG_KEY = "language_selected";

    // The instance whose table was loaded last; static lookups read it.
    private static Localization _current;

    [Inject] private ITruckerStats _stats;

    private Dictionary<string, string> _langMap = new Dictionary<string, string>();
    private int _langId;
    private string _langName;
    private LanguageEnum _curLang = LanguageEnum.Ru;

    public event Action OnLocaleChanged = delegate { };

    public LanguageEnum CurrentLanguage => _curLang;

    /// <summary>
    /// Static lookup for code without an injected provider; before any table is loaded the key
    /// comes back unchanged.
    /// </summary>
    public static string GetTranslation(string key)
    {
        return _current != null ? _current.GetLocalization(key) : key;
    }

    /// <summary>
    /// Stores the choice under LANG_KEY as the LanguageEnum name Awake reads, then loads it.
    /// </summary>
    public void SetLanguage(LANGUAGE language)
    {
        var lang = language == LANGUAGE.RUSSIAN ? LanguageEnum.Ru : LanguageEnum.Us;

        PlayerPrefs.SetString(LANG_KEY, lang.ToString());
        Load((int)lang);
    }

    private void Awake()
    {
        LanguageEnum locale;

        // A stored non-empty language name is parsed into the enum; an unknown name makes
        // Enum.Parse throw. The parsed value is not applied to _curLang.
        if (PlayerPrefs.HasKey(LANG_KEY) && PlayerPrefs.GetString(LANG_KEY).Length > 0)
        {
            var localeKey = PlayerPrefs.GetString(LANG_KEY);
            locale = (LanguageEnum)System.Enum.Parse(typeof(LanguageEnum), localeKey);
        }
        else
        {
            StartCoroutine(AutoLangSelectStatsRoutine("language_selected"));
        }
    }

    IEnumerator AutoLangSelectStatsRoutine(string lang)
    {
        yield return null;
    }

    public string GetLocalization(string key)
    {
        return GetLocalization(key, null);
    }

    public string GetLocalization(string key, params object[] parameters)
    {
        // Keys missing from the table come back unchanged, so untranslated text shows its key.
        if(string.IsNullOrEmpty(key)) return key;

        string res = key;

        if (_langMap.ContainsKey(key))
        {
            // With parameters the entry is a string.Format pattern; an entry whose braces don't
            // fit the arguments throws FormatException.
            res = parameters is null ? _langMap[key] : string.Format(_langMap[key], parameters);
        }

        // The "[NT]" marker is always stripped from the returned text.
        return res.IndexOf("[NT]") > -1 ? res.Replace("[NT]", "") : res;
    }

    /// <summary>
    /// The table of the LanguageEnum value given ("Data/lang_" + its name, "en" for Us) is loaded, and that
    /// language becomes the current one.
    /// </summary>
    public string Load(int langId)
    {
        _curLang = (LanguageEnum)langId;
        _langName = _curLang == LanguageEnum.Us ? "en" : _curLang.ToString().ToLowerInvariant();
        _langId = langId;

        _langMap = new Dictionary<string, string>();

        var textAsset = Resources.Load<TextAsset>($"Data/lang_{_langName}");

        if (textAsset is null)
        {
            Debug.Log($"textAsset == null: Language lang_{_langName} not found");
        }

        var json = textAsset == null ? null : textAsset.text;

        // If the asset is missing json is null; the loop then depends on JSONObject giving a
        // usable list.
        var jsonObj = new JSONObject(json);

        for (var i = 0; i < jsonObj.list.Count; i++)
        {
            var item = jsonObj.list[i];

            // The first occurrence of a duplicate key wins; later ones are logged and skipped.
            if (_langMap.ContainsKey(item["key"].stringValue))
            {
                Debug.LogError($"key={item["key"].stringValue} already exists");
                continue;
            }

            _langMap.Add(item["key"].stringValue, item["text"].stringValue);
        }

        _current = this;

        // Subscribers refresh their labels only after the whole table is built.
        OnLocaleChanged();

        return _langName;
    }

    public enum LanguageEnum
    {
        Ru = 1,
        Az = 2,
        By = 3,
        Ua = 4,
        Us = 5,
        De = 6,
        Pl = 7,
        It = 8,
        Es = 9,
        Fr = 10,
        Kr = 11,
        Cn = 12,
        Jp = 13
    }
}
