/*
 * On Awake, sets the active I2 Localization language. A previously saved setting wins. Otherwise
 * the device's system language is used when it is Turkish, Russian, Arabic, German or French and
 * the localization data contains it, with English as the fallback. The choice is saved, so later
 * launches take the saved branch.
 */
using I2.Loc;
using UnityEngine;

public class GarnorexLocalizationManager : MonoBehaviour
{
    private void Awake()
    {
        // A null or empty saved value means no language has been stored yet, so this is treated as
        // a first run.
        if (string.IsNullOrEmpty(SaveManager.GetLanguageSetting()))
        {
            if (Application.systemLanguage == SystemLanguage.Turkish && LocalizationManager.HasLanguage("Turkish", true, true, true))
            {
                LocalizationManager.CurrentLanguage = "Turkish";
                SaveManager.SetLanguageSetting("Turkish");
            }
            else if (Application.systemLanguage == SystemLanguage.Russian && LocalizationManager.HasLanguage("Russian", true, true, true))
            {
                LocalizationManager.CurrentLanguage = "Russian";
                SaveManager.SetLanguageSetting("Russian");
            }
            else if (Application.systemLanguage == SystemLanguage.Arabic && LocalizationManager.HasLanguage("Arabic", true, true, true))
            {
                LocalizationManager.CurrentLanguage = "Arabic";
                SaveManager.SetLanguageSetting("Arabic");
            }
            else if (Application.systemLanguage == SystemLanguage.German && LocalizationManager.HasLanguage("German", true, true, true))
            {
                LocalizationManager.CurrentLanguage = "German";
                SaveManager.SetLanguageSetting("German");
            }
            else if (Application.systemLanguage == SystemLanguage.French && LocalizationManager.HasLanguage("French", true, true, true))
            {
                LocalizationManager.CurrentLanguage = "French";
                SaveManager.SetLanguageSetting("French");
            }
            else
            {
                // Reached for any other system language, or when the matching language is missing
                // from the localization sources.
                LocalizationManager.CurrentLanguage = "English";
                SaveManager.SetLanguageSetting("English");
            }
        }
        else
        {
            LocalizationManager.CurrentLanguage = SaveManager.GetLanguageSetting();
        }
    }
}
