/*
 * Shows which of two language options is selected by setting one highlight image to full alpha and
 * the other to zero, and reads and writes the current language on the shared localization manager.
 * OnEnable mirrors the current language, while SetLanguage switches the language and its text
 * table, saves the choice, then refreshes the main menu's current canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

    public Image chinese_Selected;

    public Image english_Selected;

    /// <summary>
    /// Assigned unconditionally in Awake, so whichever instance wakes last is the one reached
    /// through this field.
    /// </summary>
    public static LanguageManager m_Instance;

    void Awake()
    {
        m_Instance = this;
    }

    void OnEnable()
    {
        // Both highlights are cleared first so that exactly one ends up visible: English lights
        // the English image, and any other language lights the Chinese one.
        chinese_Selected.canvasRenderer.SetAlpha(0);
        english_Selected.canvasRenderer.SetAlpha(0);
        if (csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.English)
        {
            english_Selected.canvasRenderer.SetAlpha(1);
        }
        else
        {
            chinese_Selected.canvasRenderer.SetAlpha(1);
        }
    }

    public void SetLanguage(SystemLanguage language)
    {
        // Picking the language already in use returns early, so the text table is not reloaded and
        // the canvas is not refreshed.
        if (language == csLocalizationManager.instance.m_CurrentLanguage)
            return;

        chinese_Selected.canvasRenderer.SetAlpha(0);
        english_Selected.canvasRenderer.SetAlpha(0);

        csLocalizationManager.instance.m_CurrentLanguage = language;
        // The text table is looked up by the enum's name, so SystemLanguage.English asks for
        // "English".
        csLocalizationManager.instance.m_CurrentTextDataBase = csLocalizationManager.instance.GetAllLocalDataByName(csLocalizationManager.instance.m_CurrentLanguage.ToString());

        // Only English and ChineseSimplified are saved and highlighted; any other value still
        // switches the language but leaves both highlights hidden and PlayerPrefs unchanged.
        switch (language)
        {
            case SystemLanguage.English:
                PlayerPrefs.SetString("AlienAttackLanguage","english");
                english_Selected.canvasRenderer.SetAlpha(1);
                break;
            case SystemLanguage.ChineseSimplified:
                PlayerPrefs.SetString("AlienAttackLanguage", "chinese");
                chinese_Selected.canvasRenderer.SetAlpha(1);
                break;
        }

        MainMenuManager.m_Instance.currentCanvas.Refresh();
    }

}
