/*
 * Maps the device's system language to a two-letter code for English, French, German, Italian,
 * Portuguese, Russian or Spanish. Every other language falls back to "en".
 */
using UnityEngine;

public static class Language
{
    public static string GetLang()
    {
        switch (Application.systemLanguage)
        {

            case SystemLanguage.English:
                return "en";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.Spanish:
                return "es";
            default:
                return "en";

        }
    }
}
