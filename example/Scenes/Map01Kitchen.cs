using System.Collections.Generic;
using Garnorex.KebabWorld;
using UnityEngine;
using UnityEngine.UI;
using static Example.Map01Prefabs;

namespace Example
{
    /// <summary>
    /// The Map01 kitchen under the GamePlayController object: three customer cells with their tip cells, two
    /// customer creation areas, one station of each kind the data uses (each under a LevelBasedUpgrader of its
    /// food, its places under a SlotUpgrader of its slot type) and the garbage bin. Laid out on a grid of
    /// 160 px columns (x = 80 + 160 i) and rows at y = 560, 400, 240, 80 so nothing overlaps.
    /// </summary>
    public static class Map01Kitchen
    {
        public const float Size = 140f;

        static float X(int column)
        {
            return 80f + 160f * column;
        }

        const float Row1 = 560f, Row2 = 400f, Row3 = 240f, Row4 = 80f;

        public static void Build(Transform gamePlay)
        {
            Customers(gamePlay);
            Transform kitchen = Ui.Fill("Kitchen", gamePlay).transform;

            // Row 1: plates, meatball and chicken on the grill, the bin.
            Transform plates = Station(kitchen, "PlateStation", Plate0);
            SlotUpgrader plateCounter = Upgrader(plates, "PlateCounter", SlotType.Plate);
            for (int i = 0; i < 4; i++) Holder(Slot(plateCounter, i + 1, X(1 + i), Row1), Foods(Plate0));
            OneTapCell plateStack = OneTap<OneTapCell>(plates, "PlateStack", X(0), Row1, Plate0, plateCounter);
            // The stack's picture, which the upgrade menu shows for the plates.
            Ui.Image(Ui.Fill("Art", plateStack.transform), "plate_stack_art", false).gameObject.AddComponent<UpgradableImage>();
            Lock(plates, X(0), Row1);

            Transform grillStation = Station(kitchen, "MeatballStation", Food0);
            SlotUpgrader grill = Upgrader(grillStation, "Grill", SlotType.Cooker_0);
            for (int i = 0; i < 4; i++) Holder<PreparedItemCell>(Slot(grill, i + 1, X(7 + i), Row1), Foods(Food0, Food1));
            OneTap<OneTapCell>(grillStation, "MeatballBox", X(5), Row1, Food0, grill);
            Lock(grillStation, X(5), Row1);

            Transform chicken = Station(kitchen, "ChickenStation", Food1);
            OneTap<OneTapCell>(chicken, "ChickenBox", X(6), Row1, Food1, grill);
            Lock(chicken, X(6), Row1);

            Garbage(kitchen, X(11), Row1);

            // Row 2: ayran, tea, baklava, tomato.
            Transform ayran = Station(kitchen, "AyranStation", Drink0);
            SlotUpgrader cups = Upgrader(ayran, "DrinkCounter", SlotType.OneTapCell);
            for (int i = 0; i < 4; i++) Holder(Slot(cups, i + 1, X(1 + i), Row2), Foods(Drink0));
            SlotPreparedOneTapCell machine = OneTap<SlotPreparedOneTapCell>(ayran, "AyranMachine", X(0), Row2, Drink0, cups);
            machine.gameObject.AddComponent<SoundEffectHolder>();
            PreparationAnimations(machine.transform);
            Lock(ayran, X(0), Row2);

            Transform tea = Station(kitchen, "TeaStation", Drink1);
            SlotUpgrader teaPots = Upgrader(tea, "TeaPots", SlotType.OneTapCell);
            for (int i = 0; i < 2; i++)
            {
                GameObject pot = Slot(teaPots, i + 1, X(6 + i), Row2);
                AnimatedWhilePreparing(Holder<TeaPotCell>(pot, Foods(Drink1)));
                Ui.Image(Ui.Make("TeaTop", pot.transform, 0f, 50f, 80f, 40f), "tea_top", false);
            }
            OneTap<OneTapCell>(tea, "TeaStack", X(5), Row2, Drink1, teaPots);
            Lock(tea, X(5), Row2);

            Transform baklava = Station(kitchen, "BaklavaStation", Baklava);
            SlotUpgrader baklavaPlaces = Upgrader(baklava, "BaklavaPlaces", SlotType.OneTapCell);
            // The tray fills these places; empty ones let touches through.
            for (int i = 0; i < 2; i++) Holder<TransparentItemHolderCell>(Slot(baklavaPlaces, i + 1, X(9 + i), Row2), Foods(Baklava));
            OneTap<DeckUpgradableOneTapCell>(baklava, "BaklavaTray", X(8), Row2, Baklava, baklavaPlaces);
            Lock(baklava, X(8), Row2);

            Source(kitchen, "TomatoStation", "TomatoBox", X(11), Row2, Tomato);

            // Row 3: fries, onion, lettuce and the tap board, doner, lavash.
            Transform fries = Station(kitchen, "FriesStation", Fries);
            SlotUpgrader fryer = Upgrader(fries, "Fryer", SlotType.Fryer);
            for (int i = 0; i < 3; i++)
            {
                GameObject basket = Slot(fryer, i + 1, X(1 + i), Row3);
                // Oil bubbles while the fries cook (OnInitialized runs at every stop: pause, flush, end). Made
                // and kept before the cell, so they are awake when the cell's OnEnable flushes it.
                MusselAnimController bubbles = Ui.Fill("Bubbles", basket.transform).AddComponent<MusselAnimController>();
                for (int b = 0; b < 3; b++) Ui.Fill("Bubble" + (b + 1), bubbles.transform).AddComponent<Animator>();
                PreparedItemCell fryerCell = Holder<PreparedItemCell>(basket, Foods(Fries));
                bubbles.transform.SetAsFirstSibling();
                fryerCell.OnPrepare.AddListener(bubbles.StartAnimation);
                fryerCell.OnInitialized.AddListener(bubbles.FinishAnimation);
            }
            OneTap<OneTapCell>(fries, "PotatoBox", X(0), Row3, Fries, fryer);
            Lock(fries, X(0), Row3);

            Source(kitchen, "OnionStation", "OnionBox", X(4), Row3, Onion);
            Source(kitchen, "LettuceStation", "LettuceBox", X(5), Row3, Lettuce);

            Transform board = Station(kitchen, "ChoppedLettuceStation", ChoppedLettuce);
            SlotUpgrader tapBoard = Upgrader(board, "TapBoard", SlotType.TapBoard_0);
            Holder<TapBoardCell>(Slot(tapBoard, 1, X(6), Row3), Foods(Lettuce)).slotType = SlotType.TapBoard_0;
            // ChoppedLettuce has no station of its own: an untappable OneTapCell registers its pool.
            OneTapCell choppedPool = OneTap<OneTapCell>(board, "ChoppedLettucePool", X(6), Row3 - 60f, ChoppedLettuce, tapBoard);
            choppedPool.GetComponent<Image>().enabled = false;
            choppedPool.isSlotUpgradesDifferently = true;
            Lock(board, X(6), Row3);

            Transform doner = Station(kitchen, "DonerStation", Food2);
            SlotUpgrader slices = Upgrader(doner, "DonerSlices", SlotType.Cooker_0);
            for (int i = 0; i < 2; i++) Holder(Slot(slices, i + 1, X(8 + i), Row3), Foods(Food2));
            Doner(doner, X(7), Row3, slices);
            GameObject hint = Ui.At("SwipeHint", doner, X(7), Row3 - 40f, 120f, 40f);
            hint.AddComponent<UpAndDownText>();
            Ui.Label(hint, "Swipe");
            Lock(doner, X(7), Row3);

            // Row 4: wraps, pide and the oven.
            Transform wrap = Station(kitchen, "WrapStation", Plate1);
            SlotUpgrader wraps = Upgrader(wrap, "WrapPlaces", SlotType.PlateSlot_0);
            for (int i = 0; i < 3; i++) Holder<RollablePlateLockCell>(Slot(wraps, i + 1, X(i), Row4), Foods(Plate1));
            OneTap<OneTapCell>(wrap, "LavashStack", X(10), Row3, Plate1, wraps);
            Lock(wrap, X(10), Row3);

            Transform pide = Station(kitchen, "PideStation", Pide);
            SlotUpgrader pides = Upgrader(pide, "PidePlaces", SlotType.PlateSlot_0);
            // A pide dough stays on its place until its topping is on.
            for (int i = 0; i < 3; i++) Holder<PlateLockCell>(Slot(pides, i + 1, X(4 + i), Row4), Foods(Pide));
            OneTap<OneTapCell>(pide, "PideDough", X(3), Row4, Pide, pides);
            SlotUpgrader oven = Upgrader(pide, "Oven", SlotType.PlateSlot_0);
            for (int i = 0; i < 2; i++)
            {
                OvenShovelCell shovel = Holder<OvenShovelCell>(Slot(oven, i + 1, X(8 + 2 * i), Row4), Foods(Pide));
                shovel.oppositeOfOrdinaryFoodReadySound = true;
                AnimatedWhilePreparing(shovel);
            }
            // No tap station fills the oven: its slots follow PlateSlot upgrades through this.
            oven.slotSprite = Ui.Sprite("oven");
            oven.gameObject.AddComponent<OnlyForSlotUpgrade>().targetSlotParent = oven;
            Lock(pide, X(3), Row4);
        }

        /// <summary>Customer cells (root: Cell, OrderBox/DropArea, OrderBox/OrderTimeImage), their tip cells in the
        /// same order, and the two creation areas (west and east, off the counter).</summary>
        static void Customers(Transform gamePlay)
        {
            Transform customers = Ui.Fill("Customers", gamePlay).transform;
            Ui.At("CustomerAreaWest", customers, 60f, 740f, 100f, 100f).AddComponent<CustomerCreationArea>();
            Ui.At("CustomerAreaEast", customers, 1860f, 740f, 100f, 100f).AddComponent<CustomerCreationArea>();
            float[] xs = { 560f, 960f, 1360f };
            for (int i = 0; i < xs.Length; i++)
            {
                GameObject root = Ui.At("Customer" + (i + 1), customers, xs[i], 740f, 200f, 200f);
                CustomerCell cell = Cell<CustomerCell>(root, DragAndDropCell.CellType.DropOnly);
                cell.slotType = SlotType.Customer;
                GameObject box = Ui.Make("OrderBox", root.transform, 0f, 160f, 220f, 110f);
                Ui.Image(box, "order_box", false);
                Ui.Fill("DropArea", box.transform);
                GameObject timeImage = Ui.Make("OrderTimeImage", box.transform, 0f, -48f, 200f, 14f);
                Ui.Image(timeImage, "order_time", false);
                TimeBar bar = timeImage.AddComponent<TimeBar>();
                bar.colorFull = new Color32(80, 200, 80, 255);
                bar.colorEmpty = new Color32(220, 60, 40, 255);
            }
            for (int i = 0; i < xs.Length; i++)
            {
                GameObject tip = Ui.At("Tip" + (i + 1), customers, xs[i] + 160f, 700f, 90f, 70f);
                Ui.Image(tip, "tip_cell");
                tip.AddComponent<TipCell>();
                for (int t = 0; t < 3; t++)
                {
                    Ui.Image(Ui.Fill("Tip" + t, tip.transform), "tip_" + t, false).gameObject.AddComponent<Tip>();
                }
            }
        }

        /// <summary>A food's station group: LevelBasedUpgrader of the food; its "…Lock" child shows while locked.</summary>
        static Transform Station(Transform kitchen, string name, FoodTypeData food)
        {
            GameObject go = Ui.Fill(name, kitchen);
            go.AddComponent<LevelBasedUpgrader>().foodTypeID = food;
            return go.transform;
        }

        static void Lock(Transform station, float x, float y)
        {
            Ui.Image(Ui.At("Lock", station, x, y, Size, Size), "station_lock", false);
        }

        static SlotUpgrader Upgrader(Transform parent, string name, SlotType type)
        {
            GameObject go = Ui.Fill(name, parent);
            SlotUpgrader upgrader = go.AddComponent<SlotUpgrader>();
            upgrader.slotType = type;
            return upgrader;
        }

        /// <summary>A Slot of the upgrader at (x, y): the machine root "Place" and the slot's "Lock" overlay.
        /// Returns the machine root.</summary>
        static GameObject Slot(SlotUpgrader upgrader, int index, float x, float y)
        {
            GameObject slot = Ui.At("Slot" + index, upgrader.transform, x, y, Size, Size);
            slot.AddComponent<Garnorex.UpgradeMenu.Slot>();
            GameObject place = Ui.Fill("Place", slot.transform);
            Ui.Image(Ui.Fill("SlotLock", slot.transform), "slot_lock", false);
            return place;
        }

        /// <summary>The cell on the root's child "Cell" (first child), with a raycast Image.</summary>
        static T Cell<T>(GameObject root, DragAndDropCell.CellType type) where T : DragAndDropCell
        {
            GameObject go = Ui.Fill("Cell", root.transform);
            go.transform.SetAsFirstSibling();
            Ui.Image(go, typeof(T).Name.ToLowerInvariant());
            T cell = go.AddComponent<T>();
            cell.cellType = type;
            return cell;
        }

        static ItemHolderCell Holder(GameObject root, List<FoodTypeData> accepted)
        {
            return Holder<ItemHolderCell>(root, accepted);
        }

        /// <summary>The drag-and-drop cell T (an ItemHolderCell kind) on root, taking the accepted foods.</summary>
        static T Holder<T>(GameObject root, List<FoodTypeData> accepted) where T : ItemHolderCell
        {
            T cell = Cell<T>(root, DragAndDropCell.CellType.DragAndDrop);
            cell.acceptedFoodTypeDatas = accepted;
            return cell;
        }

        /// <summary>The cell's own animation runs while its item prepares (the scene's OnPrepare / OnEndOfPrepared listeners).</summary>
        static void AnimatedWhilePreparing(PreparedItemCell cell)
        {
            cell.OnPrepare.AddListener(() => cell.CellAnimationForPreparedItem(true));
            cell.OnEndOfPrepared.AddListener(() => cell.CellAnimationForPreparedItem(false));
        }

        /// <summary>A tap station at (x, y): the OneTapCell kind T with its Image, filling targetSlotParent.</summary>
        static T OneTap<T>(Transform parent, string name, float x, float y, FoodTypeData food, SlotUpgrader target) where T : OneTapCell
        {
            GameObject go = Ui.At(name, parent, x, y, Size, Size);
            Ui.Image(go, name.ToLowerInvariant());
            T cell = go.AddComponent<T>();
            cell.foodTypeID = food;
            cell.targetSlotParent = target;
            return cell;
        }

        /// <summary>The station of an endless source: the box (root with "Cell": IngredientCell, UnlimitedSource) and its Lock.</summary>
        static void Source(Transform kitchen, string stationName, string name, float x, float y, FoodTypeData food)
        {
            Transform station = Station(kitchen, stationName, food);
            GameObject root = Ui.At(name, station, x, y, Size, Size);
            IngredientCell cell = Cell<IngredientCell>(root, DragAndDropCell.CellType.UnlimitedSource);
            cell.foodTypeID = food;
            cell.HasBaseIngredient = true;
            Lock(station, x, y);
        }

        /// <summary>The ayran machine's preparation animations: particles, a shaking cup and pouring frames.</summary>
        static void PreparationAnimations(Transform machine)
        {
            // The particles on the animator's own object: its pause hides that object, and the machine shows it again.
            GameObject particles = Ui.Fill("Particles", machine);
            particles.AddComponent<ParticleSystem>();
            particles.AddComponent<ParticleAnimator>();
            GameObject cup = Ui.Make("Cup", machine, 0f, -40f, 60f, 60f);
            Ui.Image(cup, "ayran_machine_cup", false);
            cup.AddComponent<PickleTransformAnimator>();
            GameObject pour = Ui.Make("Pour", machine, 0f, 20f, 30f, 60f);
            Ui.Image(pour, "ayran_pour_1", false);
            pour.AddComponent<LavasAnimator>().sprites = Ui.Sprites("ayran_pour_1", "ayran_pour_2", "ayran_pour_3");
        }

        /// <summary>The doner machine: swipe left to turn, down to cut; slices go to the slice holders.</summary>
        static void Doner(Transform parent, float x, float y, SlotUpgrader slices)
        {
            DonerMachine doner = OneTap<DonerMachine>(parent, "DonerMachine", x, y, Food2, slices);
            doner.DonerAnimator = Ui.Fill("DonerAnimator", doner.transform).AddComponent<Animator>();
            doner.FireAnimator = Ui.Fill("FireAnimator", doner.transform).AddComponent<Animator>();
            GameObject fire = Ui.Fill("Fire", doner.transform);
            doner.FireUpgradeSlots = new[] { new FireSlot { Slot = fire, UpgradeIndex = 1 } };
            GameObject sounds = Ui.Fill("SoundEffectHolder", doner.transform);
            sounds.AddComponent<SoundEffectHolder>();
            GameObject swipe = Ui.Fill("SwipeArea", doner.transform);
            Ui.Image(swipe, "doner_swipe_area");
            swipe.AddComponent<SwipeListener>();
        }

        /// <summary>The bin: "Cell" (GarbageCell), sibling "GarbageOpened", sibling "TrashText" (TrashTextAnim + Text).</summary>
        static void Garbage(Transform parent, float x, float y)
        {
            GameObject root = Ui.At("Garbage", parent, x, y, Size, Size);
            Cell<GarbageCell>(root, DragAndDropCell.CellType.DropOnly);
            Ui.Image(Ui.Fill("GarbageOpened", root.transform), "garbage_opened", false);
            GameObject trash = Ui.Make("TrashText", root.transform, 0f, 60f, 140f, 50f);
            TrashTextAnim trashText = trash.AddComponent<TrashTextAnim>();
            trashText.currentColor = Color.red;
            trashText.moveUpValue = 120;
            Ui.Label(trash, "");
        }
    }
}
