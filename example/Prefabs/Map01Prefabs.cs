using System;
using System.Collections.Generic;
using Garnorex.KebabWorld;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Map01 prefabs: every food item at levels 1-4 (Prefabs/Map01/&lt;name&gt; &lt;level&gt;: the root named so,
    /// the DragAndDropItem on its child "Item") and the slot sprites the ayran machine (a SlotUpgradableOneTapCell
    /// of the DrinkCounter slot) loads (DrinkCounter &lt;level&gt;).
    /// </summary>
    public static class Map01Prefabs
    {
        public const string Folder = "Prefabs/Map01/";
        public const float ItemSize = 110f;

        public static FoodTypeData F(FoodType_Part1 part1, int part2)
        {
            return FoodTypeData.Create(part1, (FoodType_Part2)part2);
        }

        public static List<FoodTypeData> Foods(params FoodTypeData[] foods)
        {
            return new List<FoodTypeData>(foods);
        }

        public static readonly FoodTypeData Plate0 = F(FoodType_Part1.Plate, 0);
        public static readonly FoodTypeData Plate1 = F(FoodType_Part1.Plate, 1);
        public static readonly FoodTypeData Food0 = F(FoodType_Part1.Food, 0);
        public static readonly FoodTypeData Food1 = F(FoodType_Part1.Food, 1);
        public static readonly FoodTypeData Food2 = F(FoodType_Part1.Food, 2);
        public static readonly FoodTypeData Drink0 = F(FoodType_Part1.Drink, 0);
        public static readonly FoodTypeData Drink1 = F(FoodType_Part1.Drink, 1);
        public static readonly FoodTypeData Tomato = F(FoodType_Part1.Ingredient, 0);
        public static readonly FoodTypeData Onion = F(FoodType_Part1.Ingredient, 1);
        public static readonly FoodTypeData Lettuce = F(FoodType_Part1.Ingredient, 4);
        public static readonly FoodTypeData ChoppedLettuce = F(FoodType_Part1.Ingredient, 5);
        public static readonly FoodTypeData Fries = F(FoodType_Part1.SideFood, 0);
        public static readonly FoodTypeData Baklava = F(FoodType_Part1.ReadyToServe, 0);
        public static readonly FoodTypeData Pide = F(FoodType_Part1.BurnablePlate, 0);

        public static void Register()
        {
            for (int level = 1; level <= 4; level++)
            {
                int l = level;
                Item("Plate", l, () => Plate(l));
                Item("Wrap", l, () => Wrap(l));
                Item("Pide", l, () => PideItem(l));
                Item("Meatball", l, () => Prepared<PreparedItem>("Meatball", l, Food0));
                Item("Chicken", l, () => Prepared<PreparedItem>("Chicken", l, Food1));
                Item("Fries", l, () => Prepared<PreparedItem>("Fries", l, Fries));
                Item("Tea", l, () => Prepared<InvisiblePreparedItem>("Tea", l, Drink1));
                Item("Ayran", l, () => Simple<SpriteChangableItem>("Ayran", l, Drink0));
                Item("Baklava", l, () => Simple<SpriteChangableItem>("Baklava", l, Baklava));
                Item("Doner", l, () => DonerSlice(l));
                Item("ChoppedLettuce", l, () => Simple<SpriteChangableItem>("ChoppedLettuce", l, ChoppedLettuce));
                Item("Tomato", l, () => Ingredient("Tomato", l, Tomato));
                Item("Onion", l, () => OnionItem(l));
                Item("Lettuce", l, () => LettuceItem(l));
                Item("DrinkCounter", l, () => Picture("DrinkCounter " + l));
                Item("BaklavaDeck", l, () => Picture("BaklavaDeck " + l));
            }
        }

        static void Item(string name, int level, Func<GameObject> build)
        {
            Resources.Register(Folder + name + " " + level, build);
        }

        /// <summary>A slot sprite: an Image named after its art.</summary>
        static GameObject Picture(string name)
        {
            GameObject go = Ui.Make(name, null, 0f, 0f, 200f, 200f);
            Ui.Image(go, Art(name), false);
            return go;
        }

        static string Art(string name)
        {
            return name.ToLowerInvariant().Replace(' ', '_');
        }

        /// <summary>The item root "&lt;name&gt; &lt;level&gt;" and its "Item" child with the item component T and an Image.</summary>
        static T Root<T>(string name, int level, FoodTypeData food, out GameObject root) where T : DragAndDropItem
        {
            root = Ui.Make(name + " " + level, null, 0f, 0f, ItemSize, ItemSize);
            return ItemOf<T>(root, name, level, food);
        }

        /// <summary>The "Item" child of root with the item component T and the Image of "&lt;name&gt; &lt;level&gt;".</summary>
        static T ItemOf<T>(GameObject root, string name, int level, FoodTypeData food) where T : DragAndDropItem
        {
            GameObject itemObject = Ui.Fill("Item", root.transform);
            Ui.Image(itemObject, Art(name + " " + level));
            T item = itemObject.AddComponent<T>();
            item.initialFoodTypeID = food;
            return item;
        }

        /// <summary>A plate's root "&lt;name&gt; &lt;level&gt;" and its first child "Cell": the drop-only plate cell T of
        /// slotType (the "Item" made next is drawn above it, so a press picks the plate).</summary>
        static T PlateRoot<T>(string name, int level, SlotType slotType, out GameObject root) where T : PlateCell
        {
            root = Ui.Make(name + " " + level, null, 0f, 0f, 150f, 150f);
            GameObject cellObject = Ui.Fill("Cell", root.transform);
            Ui.Image(cellObject, Art(name) + "_cell");
            T cell = cellObject.AddComponent<T>();
            cell.slotType = slotType;
            cell.cellType = DragAndDropCell.CellType.DropOnly;
            return cell;
        }

        static GameObject Simple<T>(string name, int level, FoodTypeData food) where T : SpriteChangableItem
        {
            T item = Root<T>(name, level, food, out GameObject root);
            item.inHandSprite = Ui.Sprite(Art(name + " " + level) + "_in_hand");
            return root;
        }

        static GameObject Ingredient(string name, int level, FoodTypeData food)
        {
            IngredientItem item = Root<IngredientItem>(name, level, food, out GameObject root);
            item.readyToServeSprite = Ui.Sprite(Art(name + " " + level) + "_served");
            item.onPlateSprites = new[] { Ui.Sprite(Art(name + " " + level) + "_on_plate") };
            return root;
        }

        /// <summary>A thin doner slice: its picture takes no touches, a larger ItemClickArea child does.</summary>
        static GameObject DonerSlice(int level)
        {
            SpriteChangableItem item = Root<SpriteChangableItem>("Doner", level, Food2, out GameObject root);
            item.inHandSprite = Ui.Sprite("doner_" + level + "_in_hand");
            item.GetComponent<Image>().raycastTarget = false;
            GameObject clickArea = Ui.Fill("ClickArea", item.transform);
            ((RectTransform)clickArea.transform).sizeDelta = new Vector2(20f, 20f);
            Ui.Image(clickArea, null).color = Color.clear;
            clickArea.AddComponent<ItemClickArea>();
            return root;
        }

        /// <summary>Onion: an ingredient that shows its raw rings once taken from the box (also on the plate,
        /// whose onion place keeps the item's own picture).</summary>
        static GameObject OnionItem(int level)
        {
            BurnableIngredientItem item = Root<BurnableIngredientItem>("Onion", level, Onion, out GameObject root);
            item.readyToServeSprite = Ui.Sprite("onion_" + level + "_served");
            item.rawSprite = Ui.Sprite("onion_" + level + "_raw");
            return root;
        }

        /// <summary>Lettuce: an ingredient that the tap board chops into ChoppedLettuce.</summary>
        static GameObject LettuceItem(int level)
        {
            IngredientItem item = Root<IngredientItem>("Lettuce", level, Lettuce, out GameObject root);
            TapBehaviour tap = item.gameObject.AddComponent<TapBehaviour>();
            tap.afterTapType = ChoppedLettuce;
            tap.OnBoardSprites = Ui.Sprites("lettuce_board_1", "lettuce_board_2", "lettuce_board_3");
            tap.tapEffects = new ParticleSystem[0];
            return root;
        }

        /// <summary>A cooked item: the PreparedItem kind T with an active cooking overlay (Image + CookingSpriteAnimator).</summary>
        static GameObject Prepared<T>(string name, int level, FoodTypeData food) where T : PreparedItem
        {
            T item = Root<T>(name, level, food, out GameObject root);
            item.preparedSprite = Ui.Sprite(Art(name + " " + level) + "_prepared");
            item.inHandSprite = Ui.Sprite(Art(name + " " + level) + "_in_hand");
            item.onPlateSprites = new[] { Ui.Sprite(Art(name + " " + level) + "_on_plate") };
            GameObject cooking = Ui.Fill("Cooking", item.transform);
            Ui.Image(cooking, "cooking_smoke", false);
            cooking.AddComponent<CookingSpriteAnimator>();
            return root;
        }

        /// <summary>A plate: Cell (PlateCell), Item (drawn above, so a press picks the plate), Locations.</summary>
        static GameObject Plate(int level)
        {
            PlateRoot<PlateCell>("Plate", level, SlotType.Plate, out GameObject root);
            ItemOf<SpriteChangableItem>(root, "Plate", level, Plate0);
            Transform locations = Locations(root);
            Place(locations, "Main", 0f, 0f, Foods(Food0, Food1, Food2));
            Place(locations, "Tomato", -40f, 35f, Foods(Tomato));
            Place(locations, "Onion", 40f, 35f, Foods(Onion)).GetComponent<LocationHolder>().onPlateSpriteIndex = -1;
            // Raw lettuce dropped on the lettuce place is served chopped (the raw one goes back to its box).
            GameObject lettuce = Place(locations, "Lettuce", 0f, -40f, Foods(ChoppedLettuce, Lettuce));
            lettuce.AddComponent<PrefabChangerForLocationHolder>().PrefabLinkDictionary[Lettuce] = ChoppedLettuce;
            return root;
        }

        /// <summary>The wrap: a rollable plate (fill doner and lettuce, swipe to roll).</summary>
        static GameObject Wrap(int level)
        {
            RollablePlateCell cell = PlateRoot<RollablePlateCell>("Wrap", level, SlotType.Plate, out GameObject root);
            cell.rollFrames = Ui.Sprites("wrap_roll_1", "wrap_roll_2", "wrap_roll_3");
            cell.frameRate = 12f;
            ItemOf<SpriteChangableItem>(root, "Wrap", level, Plate1);
            Transform locations = Locations(root);
            Place(locations, "Doner", 0f, 15f, Foods(Food2));
            Place(locations, "Lettuce", 0f, -30f, Foods(ChoppedLettuce));
            return root;
        }

        /// <summary>The pide: a burnable oven plate with the meatball topping.</summary>
        static GameObject PideItem(int level)
        {
            PlateRoot<PlateCell>("Pide", level, SlotType.PlateSlot_0, out GameObject root);
            BurnablePlateItem item = ItemOf<BurnablePlateItem>(root, "Pide", level, Pide);
            item.preparedSprite = Ui.Sprite("pide_" + level + "_baked");
            item.burnedSprite = Ui.Sprite("pide_burned");
            GameObject cooking = Ui.Fill("Cooking", item.transform);
            Ui.Image(cooking, "cooking_smoke", false);
            cooking.AddComponent<CookingSpriteAnimator>();
            GameObject burn = Ui.Fill("BurnParticles", item.transform);
            burn.AddComponent<ParticleSystem>();
            burn.AddComponent<ParticleBurnAnimator>();
            Ui.Image(Ui.Fill("BurnImage", item.transform), "pide_burn", false);
            Place(Locations(root), "Topping", 0f, 0f, Foods(Food0));
            return root;
        }

        static Transform Locations(GameObject plateRoot)
        {
            GameObject go = Ui.Fill("Locations", plateRoot.transform);
            go.AddComponent<LocationHolderManager>();
            return go.transform;
        }

        static GameObject Place(Transform locations, string name, float x, float y, List<FoodTypeData> accepted)
        {
            GameObject go = Ui.Make(name, locations, x, y, 80f, 80f);
            LocationHolder holder = go.AddComponent<LocationHolder>();
            holder.acceptedTypeDatas = accepted;
            holder.onPlateSpriteIndex = 0;
            return go;
        }
    }
}
