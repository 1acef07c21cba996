/*
 * Builds the settings popup and the RemoteDiff screen as UI object trees under the MenuSystem. The
 * created sliders, texts, buttons and panels are stored in fields of SettingsController,
 * SettingsMenu, SupportManager, SendEmail and RemoteDiffMenu, which use them at run time. Build
 * needs the MenuSystem and the maps menu's transform, and builds RemoteDiff itself at the end.
 * Buttons wired through Ui.On look up their target method by reflection while the scene is built,
 * so a missing public method fails the build rather than the click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The main menu's settings popup (volumes, link, Facebook sign-in / sign-out, support panel, sign-out
    /// confirmation) with the SettingsController on the MenuSystem object, and the RemoteDiff screen that lets
    /// the player choose between the local and the cloud progress.
    /// </summary>
    public static class SettingsParts
    {
        public static void Build(MenuSystem menu, Transform mapsMenu)
        {
            // The controller sits on the MenuSystem object, not on the popup, and only receives
            // the two sliders from here.
            SettingsController controller = menu.gameObject.AddComponent<SettingsController>();

            SettingsMenu settings = Common.Screen<SettingsMenu>("SettingsPopupMenu", menu.transform);
            GameObject window = Common.Window(settings.transform, "Settings", 1200f, 800f);
            // Both sliders span 0 to 100 (see Slider below); the music one is 150 units above the
            // effect one.
            controller.MusicSlider = Slider(window.transform, "MusicSlider", -300f, 150f);
            controller.EffectSlider = Slider(window.transform, "EffectSlider", -300f, 0f);

            Button link = Ui.Button("LinkButton", window.transform, -300f, -150f, 300f, 90f, "Privacy");
            URLLinkClicker clicker = link.gameObject.AddComponent<URLLinkClicker>();
            clicker.linkButton = link;
            clicker.linkURL = "https://example.com/privacy";
            // LinkClick is resolved now as a public parameterless method of URLLinkClicker; if
            // there is none, MissingMethodException is thrown during Build.
            link.On(clicker, "LinkClick");
            // The boxed 0.5f argument makes FindMethod choose the GoBack overload with one
            // parameter that accepts a float.
            Ui.Button("CloseButton", window.transform, 540f, 340f, 100f, 100f, "X").On(menu, "GoBack", 0.5f);

            GameObject right = Ui.Make("RightPanel", window.transform, 300f, 0f, 500f, 600f);
            settings.rightPanel = right;
            settings.FacebookSignInButton = Ui.Button("FacebookSignInButton", right.transform, 0f, 200f, 400f, 100f, "Sign in").On(settings, "SignIn");
            settings.FacebookSignOutButton = Ui.Button("FacebookSignOutButton", right.transform, 0f, 80f, 400f, 100f, "Sign out").On(settings, "SignOut");
            GameObject support = Ui.Make("SupportPanel", right.transform, 0f, -150f, 450f, 250f);
            SupportManager supportManager = support.AddComponent<SupportManager>();
            supportManager.UserIDText = Ui.TextAt("UserIDText", support.transform, 0f, 60f, 440f, 60f, "");
            Ui.Button("CopyButton", support.transform, 190f, -60f, 70f, 90f, "Copy").On(supportManager, "CopyUserID");
            Button mail = Ui.Button("SendMailButton", support.transform, 0f, -60f, 300f, 90f, "Support");
            SendEmail sendEmail = mail.gameObject.AddComponent<SendEmail>();
            sendEmail.EmailAddress = "support@example.com";
            sendEmail.Subject = "Support";
            mail.On(sendEmail, "SendMail");
            settings.supportManager = supportManager;
            settings.sendMail = sendEmail;

            GameObject loading = Ui.Fill("LoadingScreen", settings.transform);
            Ui.Image(loading, "loading_screen");
            Ui.Label(loading, "Loading...");
            // The loading overlay starts hidden; SettingsMenu keeps the reference to show it
            // later.
            loading.SetActive(false);
            settings.LoadingScreen = loading;

            GameObject confirm = Ui.Make("SignoutConfirmScreen", settings.transform, 0f, 0f, 800f, 400f);
            Ui.Image(confirm, "popup_window");
            Ui.TextAt("Text", confirm.transform, 0f, 80f, 700f, 100f, "Sign out?");
            // The Yes button gets no listener here, so its behaviour rests on SettingsMenu; only
            // No is wired, closing the window through a lambda that captures confirm.
            settings.SignoutConfirmButton = Ui.Button("ConfirmButton", confirm.transform, -150f, -100f, 220f, 100f, "Yes");
            Ui.Button("CancelButton", confirm.transform, 150f, -100f, 220f, 100f, "No").On(() => confirm.SetActive(false));
            confirm.SetActive(false);
            settings.SignoutConfirmScreen = confirm;

            Ui.Button("SettingsButton", mapsMenu, 860f, 380f, 140f, 100f, "Settings").On(menu, "ShowPopUp", "SettingsPopupMenu");

            RemoteDiff(menu);
        }

        /// <summary>
        /// Builds a 400 by 60 slider with the "slider" art; only maxValue is set, so the range is 0
        /// to 100 with the Slider's default minimum.
        /// </summary>
        static Slider Slider(Transform parent, string name, float x, float y)
        {
            GameObject go = Ui.Make(name, parent, x, y, 400f, 60f);
            Ui.Image(go, "slider");
            Slider slider = go.AddComponent<Slider>();
            slider.maxValue = 100f;
            return slider;
        }

        /// <summary>The RemoteDiff screen: local and cloud values side by side, a button each, the confirm window.</summary>
        static void RemoteDiff(MenuSystem menu)
        {
            RemoteDiffMenu diff = Common.Screen<RemoteDiffMenu>("RemoteDiff", menu.transform);
            // The flag is cleared on this screen only; the settings popup keeps whatever
            // Common.Screen sets.
            diff.BackButtonEnabled = false;
            Ui.Image(diff.gameObject, "remote_diff_background");

            // The local and remote panels mirror each other at x = -400 and x = 400; being 600
            // wide, they cover -700 to -100 and 100 to 700, leaving a 200 gap.
            GameObject local = Ui.Make("Local", diff.transform, -400f, 0f, 600f, 700f);
            // The value texts start empty; nothing in this builder fills them.
            diff.LocalExpLevel = Ui.TextAt("ExpLevel", local.transform, 0f, 200f, 500f, 70f, "");
            diff.LocalExpPoint = Ui.TextAt("ExpPoint", local.transform, 0f, 100f, 500f, 70f, "");
            diff.LocalCoin = Ui.TextAt("Coin", local.transform, 0f, 0f, 500f, 70f, "");
            diff.LocalDiamond = Ui.TextAt("Diamond", local.transform, 0f, -100f, 500f, 70f, "");
            // Neither side button is wired here; RemoteDiffMenu holds both references.
            diff.LocalButton = Ui.Button("LocalButton", local.transform, 0f, -250f, 350f, 100f, "Keep this device");

            GameObject remote = Ui.Make("Remote", diff.transform, 400f, 0f, 600f, 700f);
            diff.RemoteExpLevel = Ui.TextAt("ExpLevel", remote.transform, 0f, 200f, 500f, 70f, "");
            diff.RemoteExpPoint = Ui.TextAt("ExpPoint", remote.transform, 0f, 100f, 500f, 70f, "");
            diff.RemoteCoin = Ui.TextAt("Coin", remote.transform, 0f, 0f, 500f, 70f, "");
            diff.RemoteDiamond = Ui.TextAt("Diamond", remote.transform, 0f, -100f, 500f, 70f, "");
            diff.RemoteButton = Ui.Button("RemoteButton", remote.transform, 0f, -250f, 350f, 100f, "Take the cloud's");

            // The confirm window has only a Confirm button and starts inactive.
            GameObject confirm = Ui.Make("ConfirmWindow", diff.transform, 0f, 0f, 800f, 400f);
            Ui.Image(confirm, "popup_window");
            Ui.TextAt("Text", confirm.transform, 0f, 80f, 700f, 100f, "Sure?");
            diff.ConfirmButton = Ui.Button("ConfirmButton", confirm.transform, 0f, -100f, 250f, 100f, "Confirm");
            confirm.SetActive(false);
            diff.ConfirmWindow = confirm;
        }
    }
}
