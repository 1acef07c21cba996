using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The prefab assets of the Resources folder, built in code: the persistent prefab, the Cheater, the customers
    /// and the Map01 items, slot and deck sprites.
    /// </summary>
    public static class Prefabs
    {
        public const string Persistent = "Prefabs/Utils/GarnorexDontDestroyOnLoad";
        public const string CheaterPath = "Prefabs/Utils/Cheater";
        public const int CustomerCount = 3;

        /// <summary>Registers every prefab; cheater ticks the Cheater's self-instantiate and main test options, earnMore
        /// its earn-more option.</summary>
        public static void Register(bool cheater, bool earnMore)
        {
            Resources.Register(Persistent, BuildPersistent);
            Resources.Register(CheaterPath, () => BuildCheater(cheater, earnMore));
            for (int i = 1; i <= CustomerCount; i++)
            {
                int n = i;
                Resources.Register("Customers/Customer_" + n, () => BuildCustomer(n));
            }
            Map01Prefabs.Register();
        }

        /// <summary>The game-wide components; the bootstrap runs after CommonVariables, before the ones reading the save.</summary>
        static GameObject BuildPersistent()
        {
            GameObject go = new GameObject("GarnorexDontDestroyOnLoad");
            go.AddComponent<GarnorexDontDestroyOnLoad>();
            go.AddComponent<CommonVariables>();
            go.AddComponent<GarnorexBootstrap>();
            go.AddComponent<GameStateManager>();
            go.AddComponent<CommonDataManager>();
            go.AddComponent<SoundManagerWwise>();
            go.AddComponent<GarnorexFacebook>();
            go.AddComponent<GarnorexLocalizationManager>();
            go.AddComponent<GarnorexAppsFlyer>();
            go.AddComponent<RemoteConfigContainer>();
            go.AddComponent<GeneralConfig>();
            return go;
        }

        /// <summary>The Cheater tool; with cheater on, its options are ticked as the editor's toggles would
        /// (the main test and earn-more toggles' OnValueChanged turn on their groups), and item upgrades start at one star.</summary>
        static GameObject BuildCheater(bool cheater, bool earnMore)
        {
            GameObject go = new GameObject("Cheater");
            Cheater c = go.AddComponent<Cheater>();
            c.CheaterOptions = new Cheater.CheaterValues();
            if (cheater)
            {
                c.CheaterOptions.EnableSelfInstantiate = true;
                c.CheaterOptions.EnableMainTestVariables = true;
                Ui.Call(typeof(Cheater.CheaterValues).GetMethod("OnEnableMainTestAttributes", BindingFlags.NonPublic | BindingFlags.Instance), c.CheaterOptions, new object[0]);
                c.MinItemUpgradeStars = 1;
            }
            if (earnMore)
            {
                c.CheaterOptions.EnableEarnMore = true;
                Ui.Call(typeof(Cheater.CheaterValues).GetMethod("OnEnableEarnMore", BindingFlags.NonPublic | BindingFlags.Instance), c.CheaterOptions, new object[0]);
            }
            return go;
        }

        /// <summary>Customer_N: the Customer on the root, its pictures on a child with three mood faces.</summary>
        static GameObject BuildCustomer(int n)
        {
            GameObject root = Ui.Make("Customer_" + n, null, 0f, 0f, 160f, 260f);
            Customer customer = root.AddComponent<Customer>();
            customer.direction = n % 2 == 1 ? Customer.Direction.EAST : Customer.Direction.WEST;
            customer.customerType = n % 2 == 1 ? Customer.CustomerType.Male : Customer.CustomerType.Female;
            GameObject sprites = Ui.Fill("Sprites", root.transform);
            Ui.Image(sprites, "customer_" + n, false);
            customer.CustomerSpritesTransform = sprites.transform;
            customer.moodObjects = new GameObject[3];
            string[] moods = { "Happy", "Impatient", "Angry" };
            for (int i = 0; i < 3; i++)
            {
                GameObject face = Ui.Make(moods[i], sprites.transform, 0f, 80f, 80f, 80f);
                Ui.Image(face, "customer_" + n + "_" + moods[i].ToLowerInvariant(), false);
                customer.moodObjects[i] = face;
            }
            return root;
        }
    }
}
