using Garnorex;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Map01 scene. The root "Level" is the game canvas (Canvas + CanvasInfo) and carries the
    /// GameTutorialManager; its children, in draw order: "GamePlay" (GamePlayController, the customers and the
    /// kitchen), "UI" (MenuManager, ParticleManager, AchievementManager, the MenuSystem with its screens, the top
    /// bar) and the "Tutor".
    /// </summary>
    public static class Map01Scene
    {
        public const int LevelCount = 8;

        public static void Build()
        {
            // A start here (the editor's play from this scene) has CommonDataManager before the Cheater's first OnEnable
            // fills the top bar.
            Common.Persistent();
            GameObject level = Common.Canvas("Level");
            level.AddComponent<CanvasInfo>();
            level.AddComponent<GameTutorialManager>();

            GameObject gamePlay = Ui.Fill("GamePlay", level.transform);
            GamePlayController controller = gamePlay.AddComponent<GamePlayController>();
            controller.mapID = 1;
            Map01Kitchen.Build(gamePlay.transform);

            GameObject ui = Ui.Fill("UI", level.transform);
            ui.AddComponent<AchievementManager>();
            MenuManager menuManager = ui.AddComponent<MenuManager>();
            menuManager.levelUpRewardCoin = 100;
            menuManager.levelUpRewardDiamond = 5;
            Particles(ui.transform);

            GameObject menuObject = Ui.Fill("MenuSystem", ui.transform);
            MenuSystem menu = menuObject.AddComponent<MenuSystem>();
            Map01Menus.Build(menu, controller, menuManager);

            Common.TopBar(ui.transform);

            Tutor(level.transform);
        }

        /// <summary>The ParticleManager: a star-shine prefab (copied per effect) and the confetti.</summary>
        static void Particles(Transform ui)
        {
            GameObject go = Ui.Fill("ParticleManager", ui);
            ParticleManager particles = go.AddComponent<ParticleManager>();
            particles.StarShineParticle = PlayerLoop.BuildAsset(() =>
            {
                GameObject star = Ui.Make("StarShine", null, 0f, 0f, 100f, 100f);
                star.AddComponent<ParticleSystem>();
                return star;
            });
            particles.ConfettiParticle = Ui.Fill("Confetti", go.transform).AddComponent<ParticleSystem>();
        }

        /// <summary>The Tutor and its four children, all active at load (Tutor.Start hides them).</summary>
        static void Tutor(Transform level)
        {
            GameObject tutor = Ui.Fill("Tutor", level);
            tutor.AddComponent<global::Tutor>();

            GameObject person = Ui.Make("TutorPerson", tutor.transform, 0f, -340f, 700f, 300f);
            person.AddComponent<TutorPerson>();
            Ui.Label(person, "");

            GameObject pointer = Ui.Make("TutorPointer", tutor.transform, 0f, 0f, 100f, 100f);
            Ui.Image(pointer, "pointer_up", false);
            TutorPointer tutorPointer = pointer.AddComponent<TutorPointer>();
            tutorPointer.sprites = Ui.Sprites("pointer_up", "pointer_down");
            tutorPointer.frameRate = 10f;

            GameObject tap = Ui.Fill("TapToContinue", tutor.transform);
            Ui.Image(tap, null).color = new Color(1f, 1f, 1f, 0f);
            tap.AddComponent<RalveRo.Scene.TapToContinue>();

            GameObject toggleObject = Ui.Make("ContinueToggle", tutor.transform, 700f, -460f, 300f, 80f);
            Ui.Image(toggleObject, "continue_toggle", false);
            toggleObject.AddComponent<Toggle>();
            Ui.Label(toggleObject, "Tap to continue");
        }
    }
}
