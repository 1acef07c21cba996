// Part of the plain stand-in for the Unity engine: Resources (prefabs registered by the host, ScriptableObjects
// from JSON files under Resources/ in the build output), SceneManager and PlayerPrefs (a JSON file store).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Assets by path: host-registered prefabs, and ScriptableObjects read from Resources/&lt;path&gt;.json.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Host: registers a prefab under a path. Its objects become assets (outside every scene, no messages).</summary>
        public static void Register(string path, GameObject prefab)
        {
            List<GameObject> tree = new List<GameObject>();
            Engine.Collect(prefab, tree);
            foreach (GameObject go in tree)
            {
                go.isAsset = true;
                Engine.objects.Remove(go);
            }
            foreach (GameObject go in tree) Engine.RefreshObject(go);
            prefabs[path] = prefab;
        }

        /// <summary>Host: registers a prefab builder, run once (as an asset build) at the first Load of the path.</summary>
        public static void Register(string path, Func<GameObject> build)
        {
            builders[path] = build;
            prefabs.Remove(path);
        }

        /// <summary>The folder the JSON assets are read from.</summary>
        public static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go)) return go;
            if (!builders.TryGetValue(path, out Func<GameObject> build)) return null;
            go = PlayerLoop.BuildAsset(build);
            Register(path, go);
            return go;
        }

        /// <summary>
        /// Without a type, this finds only registered prefabs and ScriptableObjects that an earlier
        /// typed Load has already read from JSON. Unity's untyped Load finds any asset under a
        /// Resources folder.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject go = Prefab(path);
            if (go != null) return go;
            return loaded.TryGetValue(path, out Object o) ? o : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(GameObject) == systemTypeInstance) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return Prefab(path)?.GetComponent(systemTypeInstance);
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance)) return LoadData(path, systemTypeInstance);
            return Load(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static Object LoadData(string path, Type type)
        {
            if (loaded.TryGetValue(path, out Object cached)) return type.IsInstanceOfType(cached) ? cached : null;
            string file = Path.Combine(Folder, path + ".json");
            if (!File.Exists(file)) return null;
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            JsonConvert.PopulateObject(File.ReadAllText(file), so, DataJson.Settings);
            Serializer.ApplyDefaults(so);
            so.m_Name = Path.GetFileName(path);
            loaded[path] = so;
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
            return so;
        }

        internal static void Reset()
        {
            prefabs.Clear();
            builders.Clear();
            loaded.Clear();
        }
    }

    /// <summary>JSON settings for game data: Unity's serialized fields (public or [SerializeField]), enums by name.</summary>
    public static class DataJson
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new StringEnumConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.Indented
        };

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                if (objectType.IsPrimitive || objectType == typeof(string)) return base.GetSerializableMembers(objectType);
                return Serializer.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                // Unity's serializer knows fields by their names and ignores Newtonsoft's attributes.
                p.PropertyName = member.Name;
                p.Ignored = false;
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract)
                {
                    c.DefaultCreator = () => Serializer.New(objectType);
                }
                return c;
            }
        }
    }

    /// <summary>A persistent key/value store: a JSON file at $GAME_DATA_DIR/prefs.json (default ./save/), written on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values;

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = "./save/";
                return Path.Combine(dir, "prefs.json");
            }
        }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JToken>();
                string file = FilePath;
                if (File.Exists(file))
                {
                    JObject o = JObject.Parse(File.ReadAllText(file));
                    foreach (KeyValuePair<string, JToken> p in o) values[p.Key] = p.Value;
                }
                return values;
            }
        }

        /// <summary>Tests: forgets the cached values; the next use reads $GAME_DATA_DIR/prefs.json again.</summary>
        public static void Reload()
        {
            values = null;
        }

        public static void SetInt(string key, int value) { Values[key] = new JValue((long)value); }

        public static void SetFloat(string key, float value) { Values[key] = new JValue((double)value); }

        public static void SetString(string key, string value) { Values[key] = new JValue(value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JToken t) && t.Type == JTokenType.Integer ? (int)(long)t : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out JToken t) && t.Type == JTokenType.Float ? (float)(double)t : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JToken t) && t.Type == JTokenType.String ? (string)t : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { Values.Remove(key); }

        /// <summary>
        /// Values reach the file only when Save is called. Unity also writes PlayerPrefs on its own
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            string file = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            JObject o = new JObject();
            foreach (KeyValuePair<string, JToken> p in Values) o[p.Key] = p.Value;
            File.WriteAllText(file, o.ToString(Formatting.Indented));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here, while Unity also has Additive. LoadScene below ignores its mode
    /// argument.
    /// </summary>
    public enum LoadSceneMode
    {
        Single
    }

    /// <summary>A loaded scene, known by its name.</summary>
    public struct Scene
    {
        public string name { get; internal set; }

    }

    /// <summary>
    /// Scenes registered by the host as builders. A load destroys every object not kept by DontDestroyOnLoad, then
    /// runs the builder; Awake/OnEnable of the built objects run after the builder returns, in creation order.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string activeScene;
        static bool runtimeInitDone;
        static string pendingName;
        static AsyncOperation pendingOperation;

        /// <summary>Host: registers a scene builder under a name.</summary>
        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        /// <summary>Loads at once when called by the host; inside a frame, at the end of that frame (as Unity does next frame).</summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (PlayerLoop.InFrame)
            {
                pendingName = sceneName;
                pendingOperation = null;
                return;
            }
            Load(sceneName);
        }

        /// <summary>The scene switches at the end of the current frame (or at the next frame when called by the host).</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Even when the host calls this, the switch waits for the start or end of a Step. The
            // returned operation offers only isDone, without Unity's progress or
            // allowSceneActivation.
            AsyncOperation op = new AsyncOperation();
            pendingName = sceneName;
            pendingOperation = op;
            return op;
        }

        internal static void RunPendingLoad()
        {
            if (pendingName == null) return;
            string name = pendingName;
            AsyncOperation op = pendingOperation;
            pendingName = null;
            pendingOperation = null;
            Load(name);
            op?.Complete();
        }

        static void Load(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in Engine.Roots())
            {
                if (!root.dontDestroyOnLoad) Engine.DestroyNow(root);
            }
            Engine.Compact();
            activeScene = sceneName;
            List<GameObject> created = new List<GameObject>();
            Engine.createdWhileLoading = created;
            Engine.suppress++;
            try
            {
                build();
            }
            finally
            {
                Engine.suppress--;
                Engine.createdWhileLoading = null;
            }
            foreach (GameObject go in created) Engine.RefreshObject(go);
            foreach (GameObject root in Engine.Roots()) Engine.RefreshTree(root);
            if (!runtimeInitDone)
            {
                runtimeInitDone = true;
                RunRuntimeInitializers();
            }
        }

        /// <summary>
        /// Every parameterless static method carrying the attribute runs here, in assembly and type
        /// order, after the first scene loaded since Reset has finished its Awake and OnEnable
        /// calls. Unity instead orders and times such methods by the load type given in the
        /// attribute, which this code never reads.
        /// </summary>
        static void RunRuntimeInitializers()
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                string an = asm.GetName().Name;
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an.StartsWith("xunit") || an == "mscorlib" || an == "netstandard" || an.StartsWith("Newtonsoft")) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.GetParameters().Length != 0 || m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() == null) continue;
                        Engine.Call(null, m, new object[0]);
                    }
                }
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            activeScene = null;
            runtimeInitDone = false;
            pendingName = null;
            pendingOperation = null;
        }
    }
}
