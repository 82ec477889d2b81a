/*
 * Replaces the text of a Text or TextMesh on the same object with its translation from
 * LanguageManager, using the text present at Awake as the lookup key. It remembers the language
 * last applied and rewrites the text only when that language changes. It checks again whenever the
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class LocalizedText : MonoBehaviour
{
    protected string             m_TextKey;
    protected SystemLanguage     m_CurLanguage;

    protected Text               m_Text;
    protected TextMesh           m_TextMesh;

    // ---------------------------------------------------------------------------
    protected void Awake()
    {
        m_Text = GetComponent<Text>();
        m_TextMesh = GetComponent<TextMesh>();

        // store text as translation key
        ReTranslate();
    }
    // ---------------------------------------------------------------------------
    protected void OnEnable()
    {
        Translate();
    }
    // ---------------------------------------------------------------------------
    public void ReTranslate()
    {
        if (m_Text != null)
        {
            m_TextKey = m_Text.text;
        }

        // If both components exist, the TextMesh text becomes the key.
        if (m_TextMesh != null)
        {
            m_TextKey = m_TextMesh.text;
        }
        // Unknown forces the next Translate to apply even when the language has not changed.
        m_CurLanguage = SystemLanguage.Unknown;
        Translate();
    }
    // ---------------------------------------------------------------------------
    public void Translate()
    {
        if (LanguageManager.Instance != null)
        {
            SystemLanguage fLangauge;
            string fT = LanguageManager.Instance.GetTextValue(m_TextKey, out fLangauge);
            // Repeated calls with an unchanged language leave the text untouched.
            if (fLangauge != m_CurLanguage)
            {
                Translate_Internal(fT);
                m_CurLanguage = fLangauge;
            }
        }
    }
    // ---------------------------------------------------------------------------
    protected virtual void Translate_Internal(string t)
    {
        if (m_Text != null)
        {
            m_Text.text = t;

            // for dynamic localization languages
            RectTransform fTransform = m_Text.GetComponent<RectTransform>();
            if (fTransform != null)
            {
                // Marking the transform changed and the graphic dirty makes Unity UI rebuild the
                // layout and mesh for the new string.
                fTransform.hasChanged = true;
            }
            m_Text.SetAllDirty();
        }

        if (m_TextMesh != null)
        {
            m_TextMesh.text = t;
        }
    }
}
