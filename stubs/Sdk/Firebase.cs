// Stand-in for the Firebase Unity SDK (namespaces Firebase, Firebase.Extensions, Firebase.Analytics,
// Firebase.Auth, Firebase.Database, Firebase.RemoteConfig), without a server:
// - Analytics is a plain back end that prints "[firebase] event_name {k=v, ...}" to stdout.
// - Auth is a plain sign-in: a Facebook access token signs in a user whose UserId is derived from the
//   token, so the same Facebook user gets the same id on every device. The signed-in user is kept
//   on the device, in $GAME_DATA_DIR/firebase_auth.json (default ./save/), as the SDK keeps it.
// - Database keeps the whole JSON tree in $GAME_CLOUD_DIR/database.json (default ./cloud/), read
//   and written on each call, so two save folders (two devices) share it.
// - RemoteConfig serves the values of Resources/RemoteConfig.json in the build output (or of the
//   file named by $GAME_REMOTE_CONFIG).
// Every task is already complete when returned.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        /// <summary>
        /// Nothing is missing here, so the answer is always Available.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        /// <summary>
        /// Runs the continuation at once on the calling thread (the game's frame), since the
        /// stand-in's tasks are complete when returned. An exception it throws is logged and
        /// faults the returned task.
        /// </summary>
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            try
            {
                continuation(task);
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.ToString());
                return Task.FromException(e);
            }
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return ContinueWithOnMainThread((Task)task, t => continuation((Task<T>)t));
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public override string ToString()
        {
            return Name + "=" + Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventAddToCart = "add_to_cart";
        public const string EventEarnVirtualCurrency = "earn_virtual_currency";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";

        public const string ParameterItemCategory = "item_category";
        public const string ParameterItemName = "item_name";
        public const string ParameterCurrency = "currency";
        public const string ParameterValue = "value";
        public const string ParameterTransactionId = "transaction_id";
        public const string ParameterStartDate = "start_date";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine("[firebase] " + name + " {" + string.Join(", ", parameters.Select(p => p.ToString())) + "}");
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("[firebase] user property " + name + " = " + property);
        }
    }
}

namespace Firebase.Auth
{
    public class Credential
    {
        public readonly string Provider;
        internal readonly string Token;

        internal Credential(string provider, string token)
        {
            Provider = provider;
            Token = token;
        }
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken)
        {
            return new Credential("facebook.com", accessToken);
        }
    }

    public class FirebaseUser
    {
        public string UserId { get; private set; }

        [JsonConstructor]
        internal FirebaseUser(string userId)
        {
            UserId = userId;
        }
    }

    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        /// <summary>
        /// The user signed in on this device (the save folder), or null.
        /// </summary>
        public FirebaseUser CurrentUser
        {
            get
            {
                string path = UserFile();
                return File.Exists(path) ? JsonConvert.DeserializeObject<FirebaseUser>(File.ReadAllText(path)) : null;
            }
        }

        /// <summary>
        /// Signs in with a Facebook token. The user id is the first 28 hex digits of the token's
        /// SHA-256, so one token always gives one user; an empty token fails the task.
        /// </summary>
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            if (string.IsNullOrEmpty(credential.Token))
            {
                return Task.FromException<FirebaseUser>(new ArgumentException("The supplied auth credential is malformed."));
            }
            string userId = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(credential.Provider + ":" + credential.Token))).Substring(0, 28).ToLowerInvariant();
            FirebaseUser user = new FirebaseUser(userId);
            string path = UserFile();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(user));
            Console.WriteLine("[firebase] signed in " + userId + " with " + credential.Provider);
            return Task.FromResult(user);
        }

        public void SignOut()
        {
            File.Delete(UserFile());
            Console.WriteLine("[firebase] signed out");
        }

        private static string UserFile()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            return Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, "firebase_auth.json"));
        }
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        /// <summary>
        /// A path like "users/abc"; slashes at either end are ignored.
        /// </summary>
        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(DatabaseReference.Split(path));
        }
    }

    /// <summary>
    /// A place in the tree. Setting a value replaces everything under it; JSON null removes it.
    /// </summary>
    public class DatabaseReference
    {
        private readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(path.Concat(Split(pathString)).ToArray());
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            JToken value = jsonValue == null ? JValue.CreateNull() : JToken.Parse(jsonValue);
            JObject root = ReadTree();
            if (path.Length == 0)
            {
                root = value as JObject ?? new JObject();
            }
            else if (value.Type == JTokenType.Null)
            {
                Remove(root);
            }
            else
            {
                JObject parent = root;
                for (int i = 0; i < path.Length - 1; i++)
                {
                    JObject next = parent[path[i]] as JObject;
                    if (next == null)
                    {
                        next = new JObject();
                        parent[path[i]] = next;
                    }
                    parent = next;
                }
                parent[path[path.Length - 1]] = value;
            }
            WriteTree(root);
            Console.WriteLine("[firebase] database set /" + string.Join("/", path));
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            JToken node = ReadTree();
            foreach (string key in path)
            {
                node = node is JObject ? node[key] : null;
                if (node == null)
                {
                    break;
                }
            }
            return Task.FromResult(new DataSnapshot(node));
        }

        public Task RemoveValueAsync()
        {
            JObject root = ReadTree();
            if (path.Length == 0)
            {
                root = new JObject();
            }
            else
            {
                Remove(root);
            }
            WriteTree(root);
            Console.WriteLine("[firebase] database remove /" + string.Join("/", path));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the node and then every parent left empty, as the database keeps no empty nodes.
        /// </summary>
        private void Remove(JObject root)
        {
            List<JObject> chain = new List<JObject> { root };
            for (int i = 0; i < path.Length - 1; i++)
            {
                JObject next = chain[i][path[i]] as JObject;
                if (next == null)
                {
                    return;
                }
                chain.Add(next);
            }
            chain[path.Length - 1].Remove(path[path.Length - 1]);
            for (int i = path.Length - 1; i > 0 && !chain[i].HasValues; i--)
            {
                chain[i - 1].Remove(path[i - 1]);
            }
        }

        internal static string[] Split(string pathString)
        {
            return (pathString ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string TreeFile()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_CLOUD_DIR");
            return Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(dir) ? "cloud" : dir, "database.json"));
        }

        private static JObject ReadTree()
        {
            string file = TreeFile();
            return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }

        private static void WriteTree(JObject root)
        {
            string file = TreeFile();
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, root.ToString(Formatting.Indented));
        }
    }

    public class DataSnapshot
    {
        private readonly JToken node;

        internal DataSnapshot(JToken node)
        {
            this.node = node;
        }

        public bool Exists
        {
            get { return node != null && node.Type != JTokenType.Null; }
        }

        /// <summary>
        /// The JSON under this place, or null when nothing is there.
        /// </summary>
        public string GetRawJsonValue()
        {
            return Exists ? node.ToString(Formatting.None) : null;
        }
    }
}

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly string value;

        internal ConfigValue(string value)
        {
            this.value = value;
        }

        /// <summary>"" for a key that has no value.</summary>
        public string StringValue
        {
            get { return value ?? ""; }
        }
    }

    /// <summary>
    /// Fetch reads the config file; Activate makes the fetched values the ones GetValue serves.
    /// Before the first activation there are no values.
    /// </summary>
    public class FirebaseRemoteConfig
    {
        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

        private Dictionary<string, string> fetched;
        private Dictionary<string, string> active = new Dictionary<string, string>();

        public IEnumerable<string> Keys
        {
            get { return active.Keys.ToList(); }
        }

        /// <summary>
        /// Reads the file every time (there is no cache to expire); a missing file fails the task.
        /// </summary>
        public Task FetchAsync(TimeSpan cacheExpiration)
        {
            string file = Environment.GetEnvironmentVariable("GAME_REMOTE_CONFIG");
            if (string.IsNullOrEmpty(file))
            {
                file = Path.Combine(AppContext.BaseDirectory, "Resources", "RemoteConfig.json");
            }
            if (!File.Exists(file))
            {
                return Task.FromException(new FileNotFoundException("Remote config fetch failed", file));
            }
            fetched = new Dictionary<string, string>();
            foreach (JProperty property in JObject.Parse(File.ReadAllText(file)).Properties())
            {
                fetched[property.Name] = property.Value.Type == JTokenType.String ? (string)property.Value : property.Value.ToString(Formatting.None);
            }
            Console.WriteLine("[firebase] remote config fetched " + fetched.Count + " values");
            return Task.CompletedTask;
        }

        /// <summary>
        /// True when fetched values were waiting and differ from the active ones.
        /// </summary>
        public Task<bool> ActivateAsync()
        {
            if (fetched == null)
            {
                return Task.FromResult(false);
            }
            bool changed = fetched.Count != active.Count || fetched.Any(p => !active.TryGetValue(p.Key, out string v) || v != p.Value);
            active = fetched;
            fetched = null;
            return Task.FromResult(changed);
        }

        public ConfigValue GetValue(string key)
        {
            string value;
            active.TryGetValue(key, out value);
            return new ConfigValue(value);
        }
    }
}
