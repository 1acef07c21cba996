using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Parts both the main menu and the level scene hold: the persistent prefab's copy, the canvas, menu screens
    /// and the top bar.</summary>
    public static class Common
    {
        /// <summary>A copy of the persistent prefab placed in the scene (as GarnorexDontDestroyOnLoad's comment describes
        /// for the first scene): it awakes before the scene's own objects and before every RuntimeInitializeOnLoadMethod,
        /// whose order Unity leaves open, and the prefab's own method then spawns none. Later loads keep the first copy.</summary>
        public static void Persistent()
        {
            if (GarnorexDontDestroyOnLoad.Instance == null)
            {
                Object.Instantiate(Resources.Load<GameObject>(Prefabs.Persistent));
            }
        }

        /// <summary>A root canvas (1920x1080 screen space).</summary>
        public static GameObject Canvas(string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.AddComponent<Canvas>();
            return go;
        }

        /// <summary>A screen of a MenuSystem: full size, a CanvasGroup and the screen component T.</summary>
        public static T Screen<T>(string name, Transform menuSystem) where T : MenuScreen
        {
            GameObject go = Ui.Fill(name, menuSystem);
            go.AddComponent<CanvasGroup>();
            return go.AddComponent<T>();
        }

        /// <summary>A popup's window: a panel with a title in the middle of the screen.</summary>
        public static GameObject Window(Transform screen, string title, float w = 900f, float h = 600f)
        {
            GameObject window = Ui.Make("Window", screen, 0f, 0f, w, h);
            Ui.Image(window, "popup_window");
            Ui.TextAt("Title", window.transform, 0f, h / 2f - 50f, w - 100f, 80f, title);
            return window;
        }

        /// <summary>The loading popup MenuSystem.ShowPopUp opens; the back key does not close it.</summary>
        public static void LoadingPopup(Transform menuSystem)
        {
            PopUpMenu loading = Screen<PopUpMenu>("LoadingScreenPopup", menuSystem);
            loading.BackButtonEnabled = false;
            Ui.Image(loading.gameObject, "loading_screen");
            Ui.Label(loading.gameObject, "Loading...");
        }

        /// <summary>The top bar: coins, diamonds and the experience (TopMenuManager's Find paths).</summary>
        public static TopMenuManager TopBar(Transform parent)
        {
            GameObject top = Ui.Make("TopMenu", parent, 0f, 490f, 1920f, 100f);
            GameObject holder = Ui.Fill("ButtonHolder", top.transform);

            Button coin = Ui.Button("CoinContainerButton", holder.transform, 500f, 0f, 260f, 80f);
            Ui.TextAt("CoinText", coin.transform, 20f, 0f, 200f, 70f, "0");
            Button diamond = Ui.Button("DiamondContainerButton", holder.transform, 800f, 0f, 220f, 80f);
            Ui.TextAt("DiamondText", diamond.transform, 20f, 0f, 160f, 70f, "0");

            GameObject exp = Ui.Make("ExperienceContainer", holder.transform, -650f, 0f, 500f, 80f);
            Ui.Image(exp, "experience_bar_back", false);
            Ui.ImageAt("ExperienceBarBlue", exp.transform, 30f, 0f, 420f, 40f, "experience_bar_blue");
            Ui.TextAt("ExperienceText", exp.transform, 30f, 0f, 420f, 40f, "");
            Ui.TextAt("ExperienceLevelText", exp.transform, -220f, 0f, 60f, 60f, "1");

            // The rate-us button belongs to the main menu only: the bar is in both scenes, and its
            // ScriptDeactivater (forGameLevels) turns the button's scripts (Image, Text, Button…) off in a level.
            // RateUsButton pulses it; the link opens through a URLLinkClicker, as the settings link does.
            Button rateUs = Ui.Button("RateUsButton", top.transform, 150f, 0f, 160f, 80f, "Rate us");
            rateUs.gameObject.AddComponent<RateUsButton>();
            URLLinkClicker rateLink = rateUs.gameObject.AddComponent<URLLinkClicker>();
            rateLink.linkButton = rateUs;
            rateLink.linkURL = "https://example.com/rate";
            rateUs.On(rateLink, "LinkClick");
            rateUs.gameObject.AddComponent<ScriptDeactivater>().forGameLevels = true;

            return top.AddComponent<TopMenuManager>();
        }
    }
}
