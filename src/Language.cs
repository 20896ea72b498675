/*
 * Writes localized text into the Text on the same object. The key is the inspector override, or
 * else the label's own scene text. It is looked up through the injected provider unless plain text
 * is set. Each {n} placeholder is then filled from its parameter, and the result can be
 * uppercased. The label is rewritten on enable and, while enabled, on each locale change.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class Language : MonoBehaviour
{
    [SerializeField]
    private string _keyOverride = null;

    [SerializeField]
    private bool _usePlainText = false;

    [SerializeField]
    private bool _useUppercase;

    [SerializeField]
    private LanguageFormatParameter[] _parameters = null;

    [Inject] private ILocalizationProvider _localization;

    private Text _text;

    private string _key;

    private void UpdateValue()
    {
        if (_localization == null || Label == null) return;

        // Does nothing before injection or when there is no Text component.
        Label.text = GetFormattedString(Key, _usePlainText, _useUppercase);
    }

    private string GetFormattedString(string key, bool usePlainText, bool useUpperCase)
    {
        if (string.IsNullOrEmpty(key)) return key;

        var text = usePlainText? key : _localization.GetLocalization(key);

        if (_parameters != null)
        {
            foreach (var p in _parameters)
            {
                if (p == null) continue;

                // The nested call resolves the parameter by its own plain-text flag but does not
                // uppercase it. For example, text "Level {0}" with a plain parameter 0 of "5"
                // gives "Level 5".
                text = text.Replace("{" + p.Index + "}", GetFormattedString(p.Value, p.UsePlainText, false));
            }
        }

        // Uses ru-RU casing rules for every language, ignoring user overrides.
        return useUpperCase? text.ToUpper(new CultureInfo("ru-RU", false)) : text;
    }

    private void OnEnable()
    {
        UpdateValue();

        _localization.OnLocaleChanged += OnLocaleChanged;
    }

    private void OnLocaleChanged()
    {
        UpdateValue();
    }

    private void OnDisable()
    {
        _localization.OnLocaleChanged -= OnLocaleChanged;
    }

    private void OnDestroy()
    {
        if (_localization != null)
            _localization.OnLocaleChanged -= OnLocaleChanged;
    }

    /// <summary>
    /// The ??= caches the label's first text. After UpdateValue writes the translation into the
    /// label, the key therefore stays the original text.
    /// </summary>
    private string Key
    {
        // The override, else the text that the label held in the scene.
        get => !string.IsNullOrEmpty(_keyOverride) ? _keyOverride : _key ??= Label != null ? Label.text : null;
    }

    private Text Label
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponent<Text>();
            }
            return _text;
        }
    }

    [System.Serializable]
    public class LanguageFormatParameter
    {
        public int Index;
        public string Value;
        public bool UsePlainText;
    }
}
