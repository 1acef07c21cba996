using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The MainMenu scene: a canvas with the MenuSystem (MapsMenu with the Map01 button, the sliding title and banner, the quit and loading
    /// popups, the settings popup and the remote-save choice), the top bar and the MainMenuController.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            // So SettingsMenu finds GarnorexFacebook.
            Common.Persistent();

            GameObject canvas = Common.Canvas("Canvas");
            canvas.AddComponent<MainMenuController>();

            GameObject menuObject = Ui.Fill("MenuSystem", canvas.transform);
            MenuSystem menu = menuObject.AddComponent<MenuSystem>();

            MenuScreen maps = Common.Screen<MenuScreen>("MapsMenu", menuObject.transform);
            Ui.Image(maps.gameObject, "maps_background", false);
            // No game method loads a map: the button loads the scene, as a persistent listener on the scene would.
            Ui.Button("Map01", maps.transform, -400f, 0f, 400f, 300f, "Map 01")
                .On(() => SceneManager.LoadScene("Map01"));

            // The title slides in from above the screen (AnimateRectTransform snaps it to startPosition first).
            GameObject title = Ui.ImageAt("Title", maps.transform, 0f, 350f, 900f, 200f, "title").gameObject;
            AnimateRectTransform titleSlide = title.AddComponent<AnimateRectTransform>();
            titleSlide.startPosition = new Vector2(0f, 700f);
            titleSlide.finalPosition = new Vector2(0f, 350f);
            titleSlide.duration = 1f;

            // A banner strip along the bottom: its ObjectSlider moves the child left, then loops it in from the right.
            GameObject banner = Ui.Make("Banner", maps.transform, 0f, -470f, 1920f, 80f);
            GameObject bannerText = Ui.Make("BannerText", banner.transform, 0f, 0f, 800f, 70f);
            Ui.Image(bannerText, "banner", false);
            Ui.Label(bannerText, "New map coming soon!");
            banner.AddComponent<ObjectSlider>().slidingObject = Ui.Rect(bannerText);

            PopUpMenu quit = Common.Screen<PopUpMenu>("QuitPopupMenu", menuObject.transform);
            GameObject quitWindow = Common.Window(quit.transform, "Quit?");
            Ui.Button("NoButton", quitWindow.transform, 150f, -180f, 220f, 100f, "No").On(menu, "GoBack", 0.5f);

            Common.LoadingPopup(menuObject.transform);

            SettingsParts.Build(menu, maps.transform);

            Common.TopBar(canvas.transform);
        }
    }
}
