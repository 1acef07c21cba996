/*
 * Builds the DataChecker tool's whole UI from code on a fresh canvas root, with no scene asset
 * behind it. Build adds the DataChecker component first, then creates each control under the root
 * in a fixed sequence and assigns the three status texts into the checker's fields. The Dropdown
 * and Input helpers give every dropdown and input field the same 360x80 size and background, then
 * add DropdownType or InputFieldType to mark its kind. Each button is wired to the checker method
 * whose name matches its label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The DataChecker tool scene: one root with DataChecker; below it, in the order DataChecker finds them, the map /
    /// level / upgrade dropdowns, the tip / miss / goal inputs, the write-data toggle, the nine price texts, the
    /// warning / level / customer texts and the buttons calling its methods.
    /// </summary>
    public static class DataCheckerScene
    {
        public static void Build()
        {
            GameObject root = Common.Canvas("DataChecker");
            Ui.Image(root, "data_checker_background", false);
            // The checker is added before any of its children exist; its text fields are only
            // filled in further down.
            DataChecker checker = root.AddComponent<DataChecker>();

            List<string> levels = new List<string>();
            // The loop is inclusive of LevelCount, so a LevelCount of 3 yields "Level 1", "Level
            // 2", "Level 3", and dropdown index 0 maps to level 1.
            for (int i = 1; i <= Map01Scene.LevelCount; i++) levels.Add("Level " + i);
            Dropdown(root.transform, "MapDropdown", -600f, 420f, new List<string> { "Map 1" });
            Dropdown(root.transform, "LevelDropdown", -200f, 420f, levels);
            Dropdown(root.transform, "UpgradeDropdown", 200f, 420f, new List<string> { "Upgrade 1", "Upgrade 2", "Upgrade 3", "Upgrade 4" });

            Input(root.transform, "TipInput", -600f, 300f);
            Input(root.transform, "MissInput", -200f, 300f);
            Input(root.transform, "GoalInput", 200f, 300f);

            GameObject toggle = Ui.Make("WriteDataToggle", root.transform, 600f, 300f, 300f, 80f);
            Ui.Image(toggle, "toggle");
            toggle.AddComponent<Toggle>();
            Ui.Label(toggle, "Write data");

            GameObject prices = Ui.Make("Prices", root.transform, -300f, 20f, 1200f, 360f);
            string[] names = { "Worst", "Average", "Best", "WorstMiss", "AverageMiss", "BestMiss", "Goal", "SecondStar", "ThirdStar" };
            for (int i = 0; i < names.Length; i++)
            {
                // i % 3 picks the column and i / 3 the row of a 3x3 grid. For i = 4
                // ("AverageMiss") that gives x = 0 and y = 0, and for i = 8 ("ThirdStar") x = 400
                // and y = -120.
                float x = -400f + 400f * (i % 3);
                float y = 120f - 120f * (i / 3);
                // The caption gets a "Label" suffix, so only the value text carries the bare name.
                Ui.TextAt(names[i] + "Label", prices.transform, x - 90f, y, 180f, 80f, names[i]);
                // Only the value text, 90 px right of the cell centre, gets a PriceInfoText.
                Ui.TextAt(names[i], prices.transform, x + 90f, y, 180f, 80f, "0").gameObject.AddComponent<PriceInfoText>();
            }

            checker.warningText = Ui.TextAt("WarningText", root.transform, 0f, -240f, 1600f, 80f, "");
            checker.levelText = Ui.TextAt("LevelText", root.transform, 600f, 120f, 400f, 80f, "");
            checker.customerText = Ui.TextAt("CustomerText", root.transform, 600f, 20f, 400f, 80f, "");

            string[] buttons = { "PrevLevel", "NextLevel", "ChangeGoal", "CheckTheData", "ChangeAllOfTheGoals" };
            for (int i = 0; i < buttons.Length; i++)
            {
                // One string serves as both the caption and the checker method the button calls,
                // so renaming a DataChecker method means changing it here too. The buttons land at
                // x = -700, -350, 0, 350 and 700.
                Ui.Button(buttons[i], root.transform, -700f + 350f * i, -400f, 300f, 100f, buttons[i]).On(checker, buttons[i]);
            }
        }

        static void Dropdown(Transform parent, string name, float x, float y, List<string> options)
        {
            GameObject go = Ui.Make(name, parent, x, y, 360f, 80f);
            Ui.Image(go, "dropdown");
            Dropdown dropdown = go.AddComponent<Dropdown>();
            // The caption is a child named "Label"; AddOptions then appends the given strings in
            // order.
            dropdown.captionText = Ui.Label(go, "", "Label");
            dropdown.AddOptions(options);
            go.AddComponent<DropdownType>();
        }

        static void Input(Transform parent, string name, float x, float y)
        {
            GameObject go = Ui.Make(name, parent, x, y, 360f, 80f);
            Ui.Image(go, "input_field");
            go.AddComponent<InputField>();
            go.AddComponent<InputFieldType>();
            // The placeholder child shows the field's name without "Input", so "TipInput" shows
            // "Tip".
            Ui.Label(go, name.Replace("Input", ""), "Placeholder");
        }
    }
}
