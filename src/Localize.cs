/*
 * Localizes a UI Text when it starts and adapts its look to the current locale. On the first Start
 * of any instance, the default, fallback and Thai fonts are copied from CanvasController into
 * static fields that every instance then shares. Each Text gets a font chosen by language code and
 * has its text swapped for the translation found under its own current text. The static language
 * checks are public, so other code can use them too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Localize : MonoBehaviour {
    
    [SerializeField]
    private bool UIText = true;

    private static Font defaultFont = null;

	void Start () {
	    if (!defaultFont)
	    {
            // The fonts are fetched only while the static is unset, so later instances reuse the
            // first copy.
            defaultFont = CanvasController.Instance.defaultFont;
	    }

        if (!fallbackFont)
        {
            fallbackFont = CanvasController.Instance.fallbackFont;
        }

        if (!thaiFont)
        {
            thaiFont = CanvasController.Instance.thaiFont;
        }

        // A Text component must be on the same GameObject, since it is used without a null check.
        Text text = GetComponent<Text>();

        // Thai is checked first and wins; for example "th" gives thaiFont, "tr" gives
        // fallbackFont, and "en" gives defaultFont.
        if (isThaiLanguage())
        {
            text.font = thaiFont;
        }
        else if (isTurkishLanguage())
        {
            text.font = fallbackFont;
        }
        else
        {
            text.font = defaultFont;
        }

        // The text set in the editor serves as the lookup key, so this must run only once per
        // label.
        text.text = galrerel.Language.Get(text.text);

        // Outlines are disabled for these scripts, including Thai, which is also in the Asian
        // list.
        if (isAsianLanguage() || isTurkishLanguage() || isRussianLanguage()) {
            Outline[] outlines = GetComponents<Outline>();

            foreach (Outline outline in outlines) {
                outline.enabled = false;
            }
        }
    }
    private static Font fallbackFont;

    private static Font thaiFont;

    private static Dictionary<string, int> lookup;

    public static bool isAsianLanguage() {
        // Codes are lowercased first, so "ZH_TW" and "zh_tw" both match.
        switch (galrerel.Framework.GetCurrentLocale().LanguageCode.ToLower()) {
            case "ko" :
            case "zh" :
            case "zh_tw" :
            case "th" :
            case "ja" :
                return true;
            default :
                return false;
        }
    }

    public static bool isThaiLanguage() {
        return galrerel.Framework.GetCurrentLocale().LanguageCode.ToLower() == "th";
    }

    public static bool isTurkishLanguage() {
        return galrerel.Framework.GetCurrentLocale().LanguageCode.ToLower() == "tr";
    }

    public static bool isRussianLanguage() {
        return galrerel.Framework.GetCurrentLocale().LanguageCode.ToLower() == "ru";
    }
}
