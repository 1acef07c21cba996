// Stand-in for I2 Localization (namespace I2.Loc): LocalizationManager translates terms from the
// game's term table Resources/I2Languages.json in the build output, and the Localize component
// shows a term's text on the Text of its GameObject.
// Table format: {"languages":["English","Turkish"],"terms":{"Term":["English text","Turkish text"]}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static readonly string[] rightToLeftLanguages = { "Arabic", "Hebrew", "Persian", "Urdu" };

        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        private static string currentLanguage;

        /// <summary>
        /// Starts as the table's first language. Setting a language the table lacks makes every
        /// term translate to itself.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                Load();
                currentLanguage = value;
            }
        }

        public static bool IsRight2Left
        {
            get { return rightToLeftLanguages.Contains(CurrentLanguage); }
        }

        /// <summary>
        /// The text of the term in CurrentLanguage; a term missing from the table (or with no text
        /// in that language) gives the term itself.
        /// </summary>
        public static string GetTranslation(string term)
        {
            Load();
            string[] texts;
            int index = languages.IndexOf(currentLanguage);
            if (term != null && index >= 0 && terms.TryGetValue(term, out texts) && index < texts.Length && !string.IsNullOrEmpty(texts[index]))
            {
                return texts[index];
            }
            return term;
        }

        /// <summary>
        /// True when the table has a column for the language; the flags are accepted as the
        /// callers pass them and change nothing.
        /// </summary>
        public static bool HasLanguage(string language, bool allowRegionMatch, bool initialize, bool skipDisabled)
        {
            Load();
            return languages.Contains(language);
        }

        /// <summary>
        /// Reverses the characters for a right-to-left language, since Text draws left to right;
        /// other text is returned unchanged.
        /// </summary>
        public static string ApplyRTLfix(string text)
        {
            if (!IsRight2Left || text == null)
            {
                return text;
            }
            char[] chars = text.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

        public static List<string> GetTermsList()
        {
            Load();
            return terms.Keys.ToList();
        }

        private static void Load()
        {
            if (terms != null)
            {
                return;
            }
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");
            if (File.Exists(path))
            {
                JObject table = JObject.Parse(File.ReadAllText(path));
                languages = table["languages"].ToObject<List<string>>();
                foreach (JProperty term in ((JObject)table["terms"]).Properties())
                {
                    terms[term.Name] = term.Value.ToObject<string[]>();
                }
            }
            else
            {
                Debug.LogWarning("I2.Loc: term table not found at " + path);
            }
            currentLanguage = languages.Count > 0 ? languages[0] : "English";
        }
    }

    /// <summary>
    /// Shows the translation of Term on the Text of the same GameObject, when enabled and when
    /// SetTerm is called.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        [SerializeField]
        private string term;

        public void SetTerm(string term)
        {
            this.term = term;
            OnLocalize();
        }

        private void OnEnable()
        {
            if (!string.IsNullOrEmpty(term))
            {
                OnLocalize();
            }
        }

        private void OnLocalize()
        {
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = LocalizationManager.GetTranslation(term);
            }
        }
    }
}
