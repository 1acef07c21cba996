/*
 * Builds the level scene's menu screens from code and wires each button to MenuSystem navigation,
 * to GamePlayController and to the screens' own components by method name and argument. Build
 * creates the level menu, the HUD (its elements go into MenuManager's fields), pause, then calls
 * Restart and Upgrade, the level-up and two money popups, Achievements and the loading popup. The
 * upgrade button and the achievement row are built as assets by PlayerLoop.BuildAsset from the two
 * factory methods. Screens are reached through string names such as "GameMenu" and
 * "MainMenu(LevelMenu)", so renaming a screen means changing every call that uses the old name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The screens of the level scene's MenuSystem, all active at load (MenuSystem.Start collects and hides them):
    /// the level menu, the game HUD, pause, restart (end of level), upgrade, level-up, the no-coins / no-diamonds
    /// popups, the achievements popup and the loading popup. Buttons call the game's public methods as the
    /// scene's persistent listeners would.
    /// </summary>
    public static class Map01Menus
    {
        /// <summary>
        /// The controller receives StartTheGame, QuitTheGame and GoToNextLevel calls. menuManager
        /// is handed the HUD's time bar, customer counter and coin text.
        /// </summary>
        public static void Build(MenuSystem menu, GamePlayController controller, MenuManager menuManager)
        {
            // Every screen goes directly under the MenuSystem's transform, except the upgrade
            // screen, which sits one level lower under UpgradeMenuHolder.
            Transform screens = menu.transform;

            // Level menu: one button per level, with its stars.
            LevelMenu levelMenu = Common.Screen<LevelMenu>("MainMenu(LevelMenu)", screens);
            Ui.Image(levelMenu.gameObject, "level_menu_background");
            // The array has one entry per level; entry i holds the button for level i + 1.
            levelMenu.levelButtons = new Button[Map01Scene.LevelCount];
            for (int i = 0; i < Map01Scene.LevelCount; i++)
            {
                // Four buttons per row, 400 apart, with rows 300 apart. For i = 5 that gives x =
                // -200 and y = -150, the second button of the second row.
                float x = -600f + 400f * (i % 4);
                float y = 150f - 300f * (i / 4);
                // StartTheGame gets the zero-based index, so the button captioned "1" passes 0.
                Button levelButton = Ui.Button("Level" + (i + 1), levelMenu.transform, x, y, 220f, 220f, (i + 1).ToString())
                    .On(menu, "ShowScreen", "GameMenu")
                    .On(controller, "StartTheGame", i);
                // Each level button carries its own StarGroup, 80 px below its centre.
                StarGroup(levelButton.transform, 0f, -80f);
                levelMenu.levelButtons[i] = levelButton;
                // The first level's button is a step of the menu tutorial (a marker only; no code reads it).
                if (i == 0) levelButton.gameObject.AddComponent<TutorializedUIObject>();
            }
            Ui.Button("BackButton", levelMenu.transform, -860f, 380f, 140f, 100f, "Back").On(menu, "BackToMainMenu");
            // "AchievementsPopup" must match the screen name the Achievements method gives its
            // popup.
            Button achievementsButton = Ui.Button("AchievementsButton", levelMenu.transform, 860f, 380f, 140f, 100f, "Achievements")
                .On(menu, "ShowPopUp", "AchievementsPopup");
            // The badge with the number of achievements waiting to be claimed.
            GameObject badge = Ui.Make("NotificationHolder", achievementsButton.transform, 60f, 40f, 50f, 50f);
            Ui.Image(badge, "notification_badge", false);
            // The icon gets both the badge object and its "NotificationText" label.
            AchievementIcon achievementIcon = achievementsButton.gameObject.AddComponent<AchievementIcon>();
            achievementIcon.notificationHolder = badge;
            achievementIcon.notificationText = Ui.Label(badge, "0", "NotificationText");

            // Game HUD: no background, the kitchen stays reachable.
            MenuScreen game = Common.Screen<MenuScreen>("GameMenu", screens);
            // The three HUD elements share y = 490 along the top edge.
            menuManager.RemainingTimeBar = Ui.ImageAt("RemainingTimeBar", game.transform, -100f, 490f, 300f, 30f, "remaining_time_bar");
            menuManager.CustomerNumberText = Ui.TextAt("CustomerNumberText", game.transform, 120f, 490f, 80f, 60f, "0");
            menuManager.inGameCoinText = Ui.TextAt("InGameCoinText", game.transform, 260f, 490f, 120f, 60f, "0");
            Button pause = Ui.Button("PauseButton", game.transform, -910f, 490f, 80f, 80f, "II");
            pause.gameObject.AddComponent<PauseButton>();
            // The button carries PauseButton as well as the ShowScreen call.
            pause.On(menu, "ShowScreen", "PauseMenu");

            // Pause.
            MenuScreen pauseMenu = Common.Screen<MenuScreen>("PauseMenu", screens);
            Ui.Image(pauseMenu.gameObject, "pause_background");
            GameObject pauseWindow = Common.Window(pauseMenu.transform, "Paused");
            Button resume = Ui.Button("ResumeButton", pauseWindow.transform, 0f, 100f, 400f, 100f, "Resume");
            resume.gameObject.AddComponent<ResumeButton>();
            // GoBack takes a 0.5 argument here, as every close and back button in this class does.
            resume.On(menu, "GoBack", 0.5f);
            Button restart = Ui.Button("RestartButton", pauseWindow.transform, 0f, -30f, 400f, 100f, "Restart");
            restart.gameObject.AddComponent<RestartButton>();
            // Restarting shows the game screen again; the RestartButton component sits on the same
            // button.
            restart.On(menu, "ShowScreen", "GameMenu");
            // Each Levels button leaves the level's screens out of the history, as the first entry into the level menu
            // does, so that the back key there goes to the maps menu.
            Ui.Button("QuitButton", pauseWindow.transform, 0f, -160f, 400f, 100f, "Levels")
                .On(menu, "ExitAll", 0.5f, null)
                .On(menu, "ShowScreen", "MainMenu(LevelMenu)")
                .On(controller, "QuitTheGame");

            // The restart and upgrade screens are created between pause and level-up.
            Restart(screens, menu, controller);
            Upgrade(screens, menu);

            // Level up.
            LevelUpPopupMenu levelUp = Common.Screen<LevelUpPopupMenu>("LevelUpPopupMenu", screens);
            GameObject levelUpWindow = Common.Window(levelUp.transform, "Level Up!");
            levelUp.levelUpCoinText = Ui.TextAt("CoinText", levelUpWindow.transform, -150f, 50f, 200f, 80f, "0");
            levelUp.levelUpDiamondText = Ui.TextAt("DiamondText", levelUpWindow.transform, 150f, 50f, 200f, 80f, "0");
            // The button calls the popup's own ContinueButton method rather than a MenuSystem
            // method.
            Ui.Button("ContinueButton", levelUpWindow.transform, 0f, -180f, 300f, 100f, "Continue").On(levelUp, "ContinueButton");

            // One loop builds both money popups; the name is both the screen's name and the key
            // that picks its title.
            foreach (string name in new[] { "NoCoinsPopupMenu", "NoDiamondPopupMenu" })
            {
                PopUpMenu popup = Common.Screen<PopUpMenu>(name, screens);
                GameObject window = Common.Window(popup.transform, name == "NoCoinsPopupMenu" ? "Not enough coins" : "Not enough diamonds");
                Ui.Button("CloseButton", window.transform, 0f, -180f, 300f, 100f, "OK").On(menu, "GoBack", 0.5f);
            }

            Achievements(screens, menu);

            Common.LoadingPopup(screens);
        }

        /// <summary>The end-of-level screen with RestartMenu's Find paths and the StarManager's three stars.</summary>
        static void Restart(Transform screens, MenuSystem menu, GamePlayController controller)
        {
            MenuScreen restartScreen = Common.Screen<MenuScreen>("RestartMenu", screens);
            // RestartMenu is added to the same object as the MenuScreen, so restartMenu.gameObject
            // and restartScreen.gameObject are one object.
            RestartMenu restartMenu = restartScreen.gameObject.AddComponent<RestartMenu>();
            Ui.Image(restartMenu.gameObject, "restart_background");
            // The window path RestartWindow/VerticalContainer/HorizontalContainer and the box
            // names below must stay as they are, because the value texts are found by those paths.
            GameObject window = Ui.Make("RestartWindow", restartMenu.transform, 0f, 0f, 1100f, 800f);
            Ui.Image(window, "restart_window");
            GameObject vertical = Ui.Fill("VerticalContainer", window.transform);
            GameObject ribbon = Ui.Make("RedRibbon", vertical.transform, 0f, 330f, 900f, 100f);
            Ui.Image(ribbon, "red_ribbon", false);
            Ui.Label(ribbon, "");
            GameObject horizontal = Ui.Make("HorizontalContainer", vertical.transform, 0f, -20f, 1000f, 400f);
            GameObject earnTip = Ui.Make("EarnTipContainer", horizontal.transform, -320f, 0f, 300f, 400f);
            // Earnings and tips stack in the left column, the total sits in the middle and served
            // and lost customers on the right. The money boxes name their text "ValueText" and the
            // customer boxes "CustomerText".
            InfoBox(earnTip.transform, "InfoBoxEarnings", 0f, 100f, "ValueText");
            InfoBox(earnTip.transform, "InfoBoxTips", 0f, -100f, "ValueText");
            GameObject total = Ui.Make("TotalContainer", horizontal.transform, 0f, 0f, 300f, 400f);
            InfoBox(total.transform, "InfoBoxTotal", 0f, 0f, "ValueText");
            GameObject customers = Ui.Make("InfoBoxCustomers", horizontal.transform, 320f, 0f, 300f, 400f);
            InfoBox(customers.transform, "ServedCustomer", 0f, 100f, "CustomerText");
            InfoBox(customers.transform, "LostCustomer", 0f, -100f, "CustomerText");

            GameObject stars = Ui.Make("StarManager", window.transform, 0f, 230f, 600f, 120f);
            // StarManager sits on the parent of Star1 to Star3, each of which has a "StarActive"
            // child.
            stars.AddComponent<StarManager>();
            for (int i = 0; i < 3; i++)
            {
                GameObject star = Ui.Make("Star" + (i + 1), stars.transform, -200f + 200f * i, 0f, 110f, 110f);
                Ui.Image(star, "star_empty", false);
                // Unlike StarGroup, this builder leaves the StarActive children active.
                Ui.Image(Ui.Fill("StarActive", star.transform), "star_active", false);
            }

            Button restart = Ui.Button("RestartButton", window.transform, -300f, -320f, 250f, 100f, "Restart");
            restart.gameObject.AddComponent<RestartButton>();
            restart.On(menu, "ShowScreen", "GameMenu");
            // Next goes straight to the controller without any MenuSystem call.
            Button next = Ui.Button("NextButton", window.transform, 0f, -320f, 250f, 100f, "Next").On(controller, "GoToNextLevel");
            Button back = Ui.Button("BackButton", window.transform, 300f, -320f, 250f, 100f, "Levels")
                .On(menu, "ExitAll", 0.5f, null)
                .On(menu, "ShowScreen", "MainMenu(LevelMenu)")
                .On(controller, "QuitTheGame");
            // navigationButtons holds Restart, Next and Levels in that order.
            restartMenu.navigationButtons = new System.Collections.Generic.List<Button> { restart, next, back };
            restartMenu.doubleCoinButton = Ui.Button("DoubleCoinButton", window.transform, 420f, 200f, 200f, 100f, "x2");
            // The x2 icon sits 100 px above the double-coin button.
            restartMenu.times2Icon = Ui.ImageAt("Times2Icon", window.transform, 420f, 300f, 80f, 80f, "times_2").gameObject;
        }

        static void InfoBox(Transform parent, string name, float x, float y, string valueName)
        {
            GameObject box = Ui.Make(name, parent, x, y, 280f, 160f);
            Ui.Image(box, "info_box", false);
            // The value text is named by the caller and sits 20 px below the box's centre.
            Ui.TextAt(valueName, box.transform, 0f, -20f, 240f, 80f, "0");
        }

        /// <summary>
        /// UpgradeMenuHolder (UpgradeMenu) / UpgradeMenu (the screen) / UpgradeWindow / InfoBox with UpgradeMenu's
        /// Find paths, and a scroll list whose content carries the GarnorexToggleGroup the buttons go under.
        /// </summary>
        static void Upgrade(Transform screens, MenuSystem menu)
        {
            GameObject holder = Ui.Fill("UpgradeMenuHolder", screens);
            // UpgradeMenu lives on the holder, while the MenuScreen it drives is the holder's
            // child.
            UpgradeMenu upgradeMenu = holder.AddComponent<UpgradeMenu>();
            // The button template is built once as an asset; UpgradeMenu receives only the built
            // object.
            upgradeMenu.upgradeObjectButton = PlayerLoop.BuildAsset(UpgradeButtonPrefab);

            MenuScreen screen = Common.Screen<MenuScreen>("UpgradeMenu", holder.transform);
            screen.gameObject.AddComponent<OnEnableChecker>();
            Ui.Image(screen.gameObject, "upgrade_background");
            GameObject window = Ui.Fill("UpgradeWindow", screen.transform);
            GameObject infoBox = Ui.Make("InfoBox", window.transform, 300f, 0f, 900f, 800f);
            Ui.Image(infoBox, "upgrade_info_box", false);

            GameObject area = Ui.Make("UpgradeInfoArea", infoBox.transform, 0f, 0f, 800f, 300f);
            for (int g = 0; g < 2; g++)
            {
                // Two groups, at y = 80 and y = -80, each with a header on the left.
                GameObject group = Ui.Make("InfoGroup" + (g + 1), area.transform, 0f, 80f - 160f * g, 800f, 150f);
                Text header = Ui.TextAt("Header", group.transform, -250f, 0f, 250f, 60f, "");
                header.gameObject.AddComponent<UpgradeInfoHeader>();
                for (int r = 0; r < 2; r++)
                {
                    // Row 0 is "Current" at x = 50 and row 1 is "Next" at x = 300. Each holds a
                    // "Value" text with UpgradeInfoText.
                    GameObject row = Ui.Make(r == 0 ? "Current" : "Next", group.transform, 50f + 250f * r, 0f, 200f, 60f);
                    Ui.TextAt("Value", row.transform, 0f, 0f, 200f, 60f, "").gameObject.AddComponent<UpgradeInfoText>();
                }
            }

            GameObject buttons = Ui.Make("ButtonHolder", infoBox.transform, 0f, -300f, 800f, 150f);
            Button upgradeButton = Ui.Button("UpgradeButton", buttons.transform, 0f, 0f, 400f, 120f);
            // The string has to match UpgradeMenu's method name exactly as it is spelled there.
            upgradeButton.On(upgradeMenu, "UpradeButton");
            GameObject prices = Ui.Make("PriceInfoArea", upgradeButton.transform, 0f, 0f, 380f, 100f);
            foreach (string money in new[] { "CoinPrice", "DiamondPrice" })
            {
                // The coin price sits 95 px left of centre and the diamond price 95 px right, each
                // under a "Value" text carrying PriceInfoText.
                GameObject row = Ui.Make(money, prices.transform, money == "CoinPrice" ? -95f : 95f, 0f, 180f, 100f);
                Ui.Image(row, money == "CoinPrice" ? "coin" : "diamond", false);
                Ui.TextAt("Value", row.transform, 20f, 0f, 140f, 80f, "0").gameObject.AddComponent<PriceInfoText>();
            }

            GameObject horizontal = Ui.Make("Horizontal", infoBox.transform, 0f, 280f, 800f, 200f);
            // The image starts with no sprite name.
            Ui.ImageAt("UpgradeImage", horizontal.transform, -250f, 0f, 180f, 180f, null);
            Ui.TextAt("SlotNumberText", horizontal.transform, 0f, 0f, 200f, 80f, "");
            Ui.ImageAt("FinalUpgradeNotifier", horizontal.transform, 250f, 0f, 200f, 80f, "final_upgrade");
            Ui.ImageAt("CompletedCheckImage", infoBox.transform, 0f, -300f, 120f, 120f, "completed_check");

            GameObject scroll = Ui.Make("UpgradeList", screen.transform, -600f, -40f, 500f, 850f);
            Ui.Image(scroll, "upgrade_list", false);
            ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
            scroll.AddComponent<ScrollRectController>();
            GameObject content = Ui.Make("Content", scroll.transform, 0f, 0f, 0f, 850f);
            // The anchors stretch the content across the list's width and pin it to the top edge.
            // Its pivot is also on the top edge, so a change in height extends it downward.
            Ui.Rect(content).anchorMin = new Vector2(0f, 1f);
            Ui.Rect(content).anchorMax = new Vector2(1f, 1f);
            Ui.Rect(content).pivot = new Vector2(0.5f, 1f);
            content.AddComponent<GarnorexToggleGroup>();
            content.AddComponent<ContentPanel>();
            // UpgradeMenu sizes the content for buttons 25 apart.
            content.AddComponent<VerticalLayoutGroup>().spacing = 25f;
            scrollRect.content = Ui.Rect(content);

            // Unlike the pause and restart Levels buttons, this one does not call QuitTheGame.
            Ui.Button("BackButton", screen.transform, -860f, 440f, 140f, 100f, "Levels")
                .On(menu, "ExitAll", 0.5f, null)
                .On(menu, "ShowScreen", "MainMenu(LevelMenu)");
        }

        /// <summary>The upgrade list button: Image, Button, UpgradeObject, child StarGroup with three stars.</summary>
        static GameObject UpgradeButtonPrefab()
        {
            // The button has no parent, so it exists as a stand-alone root for BuildAsset.
            GameObject go = Ui.Make("UpgradeObjectButton", null, 0f, 0f, 460f, 110f);
            Ui.Image(go, "upgrade_object_button");
            go.AddComponent<Button>();
            go.AddComponent<UpgradeObject>();
            StarGroup(go.transform, 120f, 0f);
            return go;
        }

        /// <summary>Three unlit stars, each with a "StarActive" child.</summary>
        static void StarGroup(Transform parent, float x, float y)
        {
            // Three 50 px stars, at x = -60, 0 and 60.
            GameObject stars = Ui.Make("StarGroup", parent, x, y, 200f, 60f);
            for (int i = 0; i < 3; i++)
            {
                GameObject star = Ui.Make("Star" + (i + 1), stars.transform, -60f + 60f * i, 0f, 50f, 50f);
                Ui.Image(star, "star_empty", false);
                GameObject active = Ui.Fill("StarActive", star.transform);
                Ui.Image(active, "star_active", false);
                // StarActive starts inactive, so every star shows as empty until it is turned back
                // on.
                active.SetActive(false);
            }
        }

        /// <summary>The achievements popup and its row prefab.</summary>
        static void Achievements(Transform screens, MenuSystem menu)
        {
            AchievementMenuUI popup = Common.Screen<AchievementMenuUI>("AchievementsPopup", screens);
            GameObject window = Common.Window(popup.transform, "Achievements", 1400f, 900f);
            // The claim container sits above the achievement container, and each stacks its rows
            // 10 px apart.
            popup.claimContainer = Ui.Make("ClaimContainer", window.transform, 0f, 250f, 1300f, 250f);
            popup.achievementContainer = Ui.Make("AchievementContainer", window.transform, 0f, -150f, 1300f, 500f);
            popup.claimContainer.AddComponent<VerticalLayoutGroup>().spacing = 10f;
            popup.achievementContainer.AddComponent<VerticalLayoutGroup>().spacing = 10f;
            // Rows are not created here; the popup gets only the built row asset.
            popup.achievementRowPrefab = PlayerLoop.BuildAsset(AchievementRowPrefab);
            Ui.Button("CloseButton", window.transform, 620f, 400f, 100f, 100f, "X").On(menu, "GoBack", 0.5f);
        }

        static GameObject AchievementRowPrefab()
        {
            GameObject row = Ui.Make("AchievementRow", null, 0f, 0f, 1200f, 100f);
            // The row's own Image serves as buttonContainer.
            AchievementRowUI ui = row.AddComponent<AchievementRowUI>();
            ui.buttonContainer = Ui.Image(row, "achievement_row", false);
            ui.descriptionText = Ui.TextAt("Description", row.transform, -300f, 0f, 600f, 90f, "");
            ui.coinArea = Ui.Make("CoinArea", row.transform, 150f, 0f, 150f, 90f);
            ui.coinText = Ui.TextAt("CoinText", ui.coinArea.transform, 0f, 0f, 150f, 90f, "");
            ui.diamondArea = Ui.Make("DiamondArea", row.transform, 300f, 0f, 150f, 90f);
            ui.diamondText = Ui.TextAt("DiamondText", ui.diamondArea.transform, 0f, 0f, 150f, 90f, "");
            ui.claimButton = Ui.Button("ClaimButton", row.transform, 480f, 0f, 200f, 90f);
            // The claim button holds two children, "Active" and "InActive"; only InActive has a
            // label and a "Bar/BarFill" progress bar.
            Ui.Fill("Active", ui.claimButton.transform);
            GameObject inactive = Ui.Fill("InActive", ui.claimButton.transform);
            Ui.Label(inactive, "");
            GameObject bar = Ui.Make("Bar", inactive.transform, 0f, -30f, 180f, 20f);
            Ui.Image(Ui.Fill("BarFill", bar.transform), "bar_fill", false);
            return row;
        }
    }
}
