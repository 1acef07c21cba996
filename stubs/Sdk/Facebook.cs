// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity), without a server:
// - Login is a plain sign-in that always succeeds for the user named by $GAME_FB_USER (default
//   "player"). The access token and user id are derived from that name, so the same name logs in as
//   the same user on every device. The login is kept on the device, in
//   $GAME_DATA_DIR/facebook_login.json (default ./save/), as the SDK keeps its access token.
// - App events and purchases print "[facebook] ..." lines to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        /// <summary>The logged-in user's token, or null when no one is logged in.</summary>
        public static AccessToken CurrentAccessToken
        {
            get { return FB.CurrentAccessToken(); }
        }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        [JsonConstructor]
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }

    internal class LoginResult : ILoginResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public static class FB
    {
        private class Login
        {
            public AccessToken AccessToken;
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return ReadLogin() != null; }
        }

        /// <summary>
        /// Initializes at once and calls onInitComplete before returning.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            Console.WriteLine("[facebook] init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[facebook] activate app");
        }

        /// <summary>
        /// Logs in the user named by $GAME_FB_USER and calls back at once with the access token:
        /// "fb-" and 32 hex digits of the name's SHA-256; the user id is a number from the same hash.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            string userName = Environment.GetEnvironmentVariable("GAME_FB_USER");
            if (string.IsNullOrEmpty(userName))
            {
                userName = "player";
            }
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("facebook-user:" + userName));
            string tokenString = "fb-" + Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
            string userId = (BitConverter.ToUInt64(hash, 16) % 1000000000000000UL).ToString(CultureInfo.InvariantCulture);
            AccessToken accessToken = new AccessToken(tokenString, userId);

            string path = LoginFile();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(new Login { AccessToken = accessToken }));
            Console.WriteLine("[facebook] login " + userName + " (" + userId + ") permissions " + string.Join(",", permissions));

            LoginResult result = new LoginResult
            {
                AccessToken = accessToken,
                RawResult = JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    { "access_token", tokenString },
                    { "user_id", userId },
                    { "permissions", string.Join(",", permissions) }
                })
            };
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            File.Delete(LoginFile());
            Console.WriteLine("[facebook] logout");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Console.WriteLine("[facebook] event " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "") + " " + Format(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Console.WriteLine("[facebook] purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + " " + Format(parameters));
        }

        private static string Format(Dictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return "{}";
            }
            return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))) + "}";
        }

        internal static AccessToken CurrentAccessToken()
        {
            Login login = ReadLogin();
            return login == null ? null : login.AccessToken;
        }

        private static Login ReadLogin()
        {
            string path = LoginFile();
            return File.Exists(path) ? JsonConvert.DeserializeObject<Login>(File.ReadAllText(path)) : null;
        }

        private static string LoginFile()
        {
            string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            return Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(dir) ? "save" : dir, "facebook_login.json"));
        }
    }
}
