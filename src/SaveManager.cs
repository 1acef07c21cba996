/*
 * Keeps the player's settings, currencies and progress in ObscuredPrefs through static accessors,
 * and copies progress to a remote store for the signed-in user. Init writes defaults only for
 * missing keys and compares the stored version with the running build, and UpdateVersion then
 * stores that build. Init must therefore run before UpdateVersion to see a version change.
 * UploadUserData gathers experience, currencies and per-map records into a storage object, and
 * OverrideUserData writes such an object back into the local keys. The storage service is cached
 * per signed-in user id, and a hidden timer object uploads on a schedule while someone stays
 * signed in.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using Stores;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Cached service and the user id it was built for; InitStorageService updates both together,
    /// and both are null when no one is signed in.
    /// </summary>
    private static IStorageService remoteStorage = null;
    private static string remoteStorageUserId = null;

    /// <summary>
    /// Set only at the end of Init, so HasInitialized reports false until every default has been
    /// written.
    /// </summary>
    private static bool isInialized = false;

    /// <summary>
    /// Each default is written only when its key is absent, so calling Init again leaves stored
    /// values alone.
    /// </summary>
    public static void Init()
    {
        if (!ObscuredPrefs.HasKey("EffectVolume"))
        {
            SetAudioEffectVolume(70);
        }

        if (!ObscuredPrefs.HasKey("MusicVolume"))
        {
            SetMusicVolume(80);
        }

        if (!ObscuredPrefs.HasKey("ExperienceLevel"))
        {
            SetExperienceLevel(1);
        }

        if (!ObscuredPrefs.HasKey("DeviceID"))
        {
            string deviceId = Guid.NewGuid().ToString();
            SetDeviceID(deviceId);
        }

        // Unlocked by default
        string firstMapId = string.Format("Map{0:D2}", 1);
        // The D2 format pads to two digits, so the first map is "Map01"; every map loop below
        // builds ids the same way.
        if (!ObscuredPrefs.HasKey(firstMapId + "_isMapPurchased"))
        {
            SaveIsMapPurchased(firstMapId, true);
        }

        // No AppVersion key has been stored yet, so this launch is flagged as the first open.
        if (!ObscuredPrefs.HasKey("AppVersion"))
        {
            CommonVariables.Instance.IsFirstOpen = true;
        }

        // Runs while the stored version still differs from the running build, which holds only
        // until UpdateVersion stores it.
        if (HasGameUpdated())
        {
            SaveFortuneCoinValue(-3000);
        }

        isInialized = true;
    }

    /// <summary>
    /// Stores the running version only when it differs, then logs the coin and diamond totals
    /// carried into the update; after this, HasGameUpdated returns false for the rest of the
    /// launch.
    /// </summary>
    public static void UpdateVersion()
    {
        if (HasGameUpdated())
        {
            SetVersion(Application.version);

            GarnorexAnalytics.LogCustomEvent("Total_Money_on_Update", MoneyType.Coin.ToString(), GetCoinCount(), null, null);
            GarnorexAnalytics.LogCustomEvent("Total_Money_on_Update", MoneyType.Diamond.ToString(), GetDiamondCount(), null, null);
        }
    }

    public static bool HasGameUpdated()
    {
        // Plain string comparison, so any change in version text counts, including a downgrade.
        return GetVersion() != Application.version;
    }

    public static bool HasInitialized()
    {
        return isInialized;
    }

    /// <summary>
    /// The null check keeps this to one timer object, and DontDestroyOnLoad keeps it across scene
    /// loads; the checker destroys itself when no user is signed in, so a later call can create a
    /// new one.
    /// </summary>
    public static void StartRemoteTimeChecker()
    {
        if (FindObjectOfType<FirebaseRemoteTimeChecker>() == null)
        {
            GameObject timeChecker = new GameObject("RemoteUploadTimeChecker");
            timeChecker.AddComponent<FirebaseRemoteTimeChecker>();
            DontDestroyOnLoad(timeChecker);
        }
    }

    #region Remote Data
    /// <summary>
    /// Builds the storage object from local keys and hands it to the service; with no signed-in
    /// user it only logs an error and uploads nothing.
    /// </summary>
    public static void UploadUserData()
    {
        if (HasStorageService())
        {
            Debug.Log("SaveManager - Sending saved data to Remote");
            IStorageData storageData = GetStorageService().CreateEmptyData();
            storageData.SetDeviceID(GetDeviceID());
            storageData.SetExpLevels(GetExperienceLevel());
            storageData.SetExpPoints(GetExperiencePoints());
            storageData.SetCoins(GetCoinCount());
            storageData.SetDiamond(GetDiamondCount());

            // Copied only when stored, so a missing key is never deserialized.
            if (ObscuredPrefs.HasKey("ProgressInfo"))
            {
                storageData.SetProgressInfo(GetProgressInfo());
            }

            // Maps run from 1 to TOTAL_MAP_COUNT inclusive; only purchased maps contribute
            // records, and each optional record is copied only when its key exists.
            for (int i = 1; i <= CommonDataManager.TOTAL_MAP_COUNT; ++i)
            {
                string mapId = string.Format("Map{0:D2}", i);

                if (ObscuredPrefs.HasKey(mapId + "_isMapPurchased") && ObscuredPrefs.GetBool(mapId + "_isMapPurchased"))
                {
                    storageData.SetMapPurchased(mapId, true);

                    if (ObscuredPrefs.HasKey(mapId + "_LevelUnlockInfo"))
                    {
                        storageData.SetLevelUnlockInfo(mapId, GetLevelUnlockInfo(mapId));
                    }

                    if (ObscuredPrefs.HasKey(mapId + "_UpgradeInfo"))
                    {
                        storageData.SetUpgradeInfo(mapId, GetMapUpgradeInfo(mapId));
                    }

                    // Achievements use a different key shape, "Achievement_map07" rather than the
                    // "Map07" prefix, and are stored as a string that is deserialized into an
                    // AchievementContainer here.
                    if (ObscuredPrefs.HasKey("Achievement_map" + i.ToString("00")))
                    {
                        AchievementContainer container = StringSerializer.DeserializeObject<AchievementContainer>(GetAchievements("map" + i.ToString("00")));
                        storageData.SetAchievements(mapId, container);
                    }

                    // Only the "main" version of the map info is uploaded, read from a key such as
                    // "Map07main_MapInfo".
                    if (ObscuredPrefs.HasKey(mapId + "main_MapInfo"))
                    {
                        storageData.SetMapInfo(mapId, GetMapInfo(mapId, "main"));
                    }
                }
            }

            // GetStorageService checks the signed-in user again and throws if no one is signed in
            // by now.
            GetStorageService().UploadUserData(storageData);
            Debug.Log("SaveManager - Sending saved data to Remote - Done");
            // The user property is sent after the first upload call, and the stored flag keeps it
            // from being sent again.
            if (!GetIsAuthenticatedUser())
            {
                GarnorexAnalytics.SetUserProperty("Authentication_Status", "Authenticated");
                SetIsAuthenticatedUser(true);
            }
        }
        else
        {
            Debug.LogError("SaveManager - Sending saved data to Remote - Failed!");
        }
    }

    /// <summary>
    /// Replaces local experience, currencies and per-map records with the remote copy. Maps not
    /// purchased remotely are skipped, so local purchases and their records are never removed here.
    /// </summary>
    public static void OverrideUserData(IStorageData storageData)
    {
        Debug.Log("SaveManager - Setting saved data from Remote");
        // The device id is not restored, so each device keeps its own.
        SetExperiencePoints(storageData.GetExpPoints());
        SetExperienceLevel(storageData.GetExpLevels());
        SetCoinCount(storageData.GetCoins());
        SetDiamondCount(storageData.GetDiamond());

        if (storageData.HasProgressInfo())
        {
            SaveProgressInfo(storageData.GetProgressInfo());
        }

        for (int i = 1; i <= CommonDataManager.TOTAL_MAP_COUNT; ++i)
        {
            string mapId = string.Format("Map{0:D2}", i);

            if (storageData.GetMapPurchased(mapId))
            {
                SaveIsMapPurchased(mapId, true);

                if (storageData.HasLevelUnlockInfo(mapId))
                {
                    // Play counts for stars stay local: the remote PlayCountForStar is replaced by
                    // the local array, or by zeros sized to LevelStars when no local info exists,
                    // so 12 stars gives twelve zeros.
                    LevelUnlockInfo localInfo = GetLevelUnlockInfo(mapId);
                    LevelUnlockInfo levelInfo = storageData.GetLevelUnlockInfo(mapId);
                    levelInfo.PlayCountForStar = localInfo == null ? new int[levelInfo.LevelStars.Length] : localInfo.PlayCountForStar;
                    SaveLevelUnlockInfo(mapId, levelInfo);
                }

                if (storageData.HasUpgradeInfo(mapId))
                {
                    SaveMapUpgradeInfo(mapId, storageData.GetUpgradeInfo(mapId));
                }

                if (storageData.HasMapInfo(mapId))
                {
                    // Saved under the "main" version, the same key UploadUserData reads.
                    SaveMapInfo(mapId, "main", storageData.GetMapInfo(mapId));
                }

                if (storageData.HasAchievements(mapId))
                {
                    // Serialized back to a string under a key such as "Achievement_map07", the
                    // reverse of the upload step.
                    SaveAchievements("map" + i.ToString("00"), StringSerializer.SerializeObject(storageData.GetAchievements(mapId)));
                }
            }
        }

        Debug.Log("SaveManager - Setting saved data from Remote - Done");
    }

    /// <summary>
    /// Builds the service on demand for the current user and throws InvalidOperationException when
    /// nobody is signed in, so callers check HasStorageService first.
    /// </summary>
    public static IStorageService GetStorageService()
    {
        if (!HasStorageService())
        {
            InitStorageService();
        }

        if (HasStorageService())
        {
            return remoteStorage;
        }
        else
        {
            throw new InvalidOperationException("Cannot GetStorageService without authentication!");
        }
    }

    /// <summary>
    /// This check can create the service as a side effect, whenever a signed-in user is present,
    /// and drops it once no one is signed in.
    /// </summary>
    public static bool HasStorageService()
    {
        InitStorageService();

        return remoteStorage != null;
    }

    /// <summary>
    /// The service is cached for the user who is signed in, and built again when another user signs
    /// in, so progress never goes to an earlier account.
    /// </summary>
    private static void InitStorageService()
    {
        GarnorexFirebaseAuthentication auth = GarnorexFirebaseAuthentication.GetInstance();
        // A user without info maps to a null id, which clears the cached service below.
        string userId = auth.HasUserInfo() ? auth.GetUserInfo().UserId : null;

        // When both ids are null nothing changes, so repeated checks while signed out cost only
        // the auth lookup.
        if (userId != remoteStorageUserId)
        {
            remoteStorage = userId == null ? null : new FirebaseStorageService(auth.GetUserInfo());
            remoteStorageUserId = userId;
        }
    }

    #endregion

    /// <summary>
    /// Wipes experience, currencies, progress and all per-map records, including the first map's
    /// purchase flag, then sets experience level 1. Settings, device id and version keys stay.
    /// </summary>
    public static void RemoveUserProgress()
    {
        ObscuredPrefs.DeleteKey("Experience");
        ObscuredPrefs.DeleteKey("ExperienceLevel");
        ObscuredPrefs.DeleteKey("Coin");
        ObscuredPrefs.DeleteKey("Diamond");
        ObscuredPrefs.DeleteKey("ProgressInfo");

        for (int i = 1; i <= CommonDataManager.TOTAL_MAP_COUNT; ++i)
        {
            string mapId = string.Format("Map{0:D2}", i);

            if (ObscuredPrefs.HasKey(mapId + "_isMapPurchased"))
            {
                ObscuredPrefs.DeleteKey(mapId + "_isMapPurchased");
            }

            if (ObscuredPrefs.HasKey(mapId + "_LevelUnlockInfo"))
            {
                ObscuredPrefs.DeleteKey(mapId + "_LevelUnlockInfo");
            }

            if (ObscuredPrefs.HasKey(mapId + "_UpgradeInfo"))
            {
                ObscuredPrefs.DeleteKey(mapId + "_UpgradeInfo");
            }

            if (ObscuredPrefs.HasKey("Achievement_map" + i.ToString("00")))
            {
                ObscuredPrefs.DeleteKey("Achievement_map" + i.ToString("00"));
            }

            if (ObscuredPrefs.HasKey(mapId + "main_MapInfo"))
            {
                ObscuredPrefs.DeleteKey(mapId + "main_MapInfo");
            }
        }

        // Level is set back to 1 rather than left missing, the same default Init writes.
        SetExperienceLevel(1);

        // One Save after all the deletions, since DeleteKey here does not save on its own.
        ObscuredPrefs.Save();
    }
    
    /// <summary>
    /// Saves only when a key was actually removed.
    /// </summary>
    public static void DeleteKey(string key)
    {
        if (ObscuredPrefs.HasKey(key))
        {
            ObscuredPrefs.DeleteKey(key);
            ObscuredPrefs.Save();
        }
    }

    public static void SetSignedIn(bool isSignedIn)
    {
        ObscuredPrefs.SetBool("SignedIn", isSignedIn);
        ObscuredPrefs.Save();
    }

    public static bool HasSignedIn()
    {
        return ObscuredPrefs.GetBool("SignedIn");
    }

    public static void SetFirstOpen(bool isFirstOpen)
    {
        ObscuredPrefs.SetBool("FirstOpen", isFirstOpen);
        ObscuredPrefs.Save();
    }

    public static bool GetFirstOpen()
    {
        return ObscuredPrefs.GetBool("FirstOpen");
    }

    public static void SetDeviceID(string id)
    {
        ObscuredPrefs.SetString("DeviceID", id);
        ObscuredPrefs.Save();
    }

    public static string GetDeviceID()
    {
        return ObscuredPrefs.GetString("DeviceID");
    }

    public static void SetVersion(string version)
    {
        ObscuredPrefs.SetString("AppVersion", version);
        ObscuredPrefs.Save();
    }

    public static string GetVersion()
    {
        return ObscuredPrefs.GetString("AppVersion");
    }

    public static void SetBonusCollected(string type, bool condition)
    {
        ObscuredPrefs.SetBool("Bonus_" + type, condition);
        ObscuredPrefs.Save();
    }

    public static bool GetBonusCollected(string type)
    {
        return ObscuredPrefs.GetBool("Bonus_" + type);
    }

    public static void SetTutorialIndex(int tutID)
    {
        ObscuredPrefs.SetInt("Tutorial", tutID);
        ObscuredPrefs.Save();
    }

    public static int GetTutorialIndex()
    {
        return ObscuredPrefs.GetInt("Tutorial");
    }

    public static bool GetIsGarbageTutorialCompleted()
    {
        return ObscuredPrefs.GetBool("GarbageTutorial");
    }

    public static void SetIsGarbageTutorialCompleted(bool condition)
    {
        ObscuredPrefs.SetBool("GarbageTutorial", condition);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// A negative amount subtracts; DecreaseCoins relies on that after its own balance check.
    /// </summary>
    public static void AddCoins(int coinsToAdd)
    {
        SetCoinCount(GetCoinCount() + coinsToAdd);
    }

    /// <summary>
    /// Does nothing when the balance is too small: 50 coins and a cost of 80 leaves 50, with no
    /// signal to the caller, so HasSufficientCoins is checked first.
    /// </summary>
    public static void DecreaseCoins(int coinsToDecrease)
    {
        if (coinsToDecrease <= GetCoinCount())
        {
            AddCoins(-coinsToDecrease);
        }
    }

    /// <summary>
    /// Private, so other classes change coins through AddCoins and DecreaseCoins, while
    /// OverrideUserData sets them directly.
    /// </summary>
    static void SetCoinCount(int coinCount)
    {
        ObscuredPrefs.SetInt("Coin", coinCount);
        ObscuredPrefs.Save();
    }

    public static int GetCoinCount()
    {
        return ObscuredPrefs.GetInt("Coin");
    }

    public static void AddDiamonds(int diamondsToAdd)
    {
        SetDiamondCount(GetDiamondCount() + diamondsToAdd);
    }

    /// <summary>
    /// Same rule as coins: a cost above the balance leaves diamonds unchanged.
    /// </summary>
    public static void DecreaseDiamonds(int diamondsToDecrease)
    {
        if (diamondsToDecrease <= GetDiamondCount())
        {
            AddDiamonds(-diamondsToDecrease);
        }
    }

    static void SetDiamondCount(int diamondCount)
    {
        ObscuredPrefs.SetInt("Diamond", diamondCount);
        ObscuredPrefs.Save();
    }

    public static int GetDiamondCount()
    {
        return ObscuredPrefs.GetInt("Diamond");
    }

    public static bool HasSufficientCoins(int neededCoins)
    {
        return GetCoinCount() >= neededCoins;
    }

    public static bool HasSufficientDiamonds(int neededDiamonds)
    {
        return GetDiamondCount() >= neededDiamonds;
    }

    /// <summary>
    /// Both must hold: 100 coins and 5 diamonds against a need of 80 and 6 returns false.
    /// </summary>
    public static bool HasSufficientCoinsAndDiamonds(int neededCoins, int neededDiamonds)
    {
        return HasSufficientCoins(neededCoins) && HasSufficientDiamonds(neededDiamonds);
    }

    public static void SetExperiencePoints(int experiencePoints)
    {
        ObscuredPrefs.SetInt("Experience", experiencePoints);
        ObscuredPrefs.Save();
    }

    public static int GetExperiencePoints()
    {
        return ObscuredPrefs.GetInt("Experience");
    }

    public static void SetExperienceLevel(int experienceLevel)
    {
        ObscuredPrefs.SetInt("ExperienceLevel", experienceLevel);
        ObscuredPrefs.Save();
    }

    public static int GetExperienceLevel()
    {
        return ObscuredPrefs.GetInt("ExperienceLevel");
    }

    /// <summary>
    /// The object is serialized to a string under the caller's key; the typed pairs below follow
    /// the same pattern with fixed keys.
    /// </summary>
    public static void SaveTheObject<T>(string key, T serializedObject)
    {
        ObscuredPrefs.SetString(key, StringSerializer.SerializeObject(serializedObject));
        ObscuredPrefs.Save();
    }

    public static T GetTheObject<T>(string key)
    {
        return StringSerializer.DeserializeObject<T>(ObscuredPrefs.GetString(key));
    }

    /// <summary>
    /// The key joins map id, version text and suffix with no separator: "Map03" and "main" give
    /// "Map03main_MapInfo".
    /// </summary>
    public static void SaveMapInfo(string mapID, string version, MapInfo mapInfo)
    {
        ObscuredPrefs.SetString(mapID + version + "_MapInfo", StringSerializer.SerializeObject(mapInfo));
        ObscuredPrefs.Save();
    }

    public static MapInfo GetMapInfo(string mapID, string version)
    {
        return StringSerializer.DeserializeObject<MapInfo>(ObscuredPrefs.GetString(mapID + version + "_MapInfo"));
    }

    public static void SaveProgressInfo(ProgressInfo progressInfo)
    {
        ObscuredPrefs.SetString("ProgressInfo", StringSerializer.SerializeObject(progressInfo));
        ObscuredPrefs.Save();
    }

    public static ProgressInfo GetProgressInfo()
    {
        return StringSerializer.DeserializeObject<ProgressInfo>(ObscuredPrefs.GetString("ProgressInfo"));
    }

    public static void SaveMapUpgradeInfo(string mapID, UpgradeInfo upgradeInfo)
    {
        ObscuredPrefs.SetString(mapID + "_UpgradeInfo", StringSerializer.SerializeObject(upgradeInfo));
        ObscuredPrefs.Save();
    }

    public static UpgradeInfo GetMapUpgradeInfo(string mapID)
    {
        return StringSerializer.DeserializeObject<UpgradeInfo>(ObscuredPrefs.GetString(mapID + "_UpgradeInfo"));
    }

    public static void SaveLevelUnlockInfo(string mapID, LevelUnlockInfo levelUnlockInfo)
    {
        ObscuredPrefs.SetString(mapID + "_LevelUnlockInfo", StringSerializer.SerializeObject(levelUnlockInfo));
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// OverrideUserData expects this to return null when the key is missing.
    /// </summary>
    public static LevelUnlockInfo GetLevelUnlockInfo(string mapID)
    {
        return StringSerializer.DeserializeObject<LevelUnlockInfo>(ObscuredPrefs.GetString(mapID + "_LevelUnlockInfo"));
    }

    public static void SaveIsMapPurchased(string mapID, bool isPurchased)
    {
        ObscuredPrefs.SetBool(mapID + "_isMapPurchased", isPurchased);
        ObscuredPrefs.Save();
    }

    public static bool GetIsMapPurchased(string mapID)
    {
        return ObscuredPrefs.GetBool(mapID + "_isMapPurchased");
    }

    public static void SetLanguageSetting(string currentLanguage)
    {
        ObscuredPrefs.SetString("CurrentLanguage", currentLanguage);
        ObscuredPrefs.Save();
    }

    public static string GetLanguageSetting()
    {
        return ObscuredPrefs.GetString("CurrentLanguage");
    }

    public static void SetLastNotificationId(string lastNotificationId)
    {
        ObscuredPrefs.SetString("LastNotificationId", lastNotificationId);
        ObscuredPrefs.Save();
    }

    public static string GetLastNotificationId()
    {
        return ObscuredPrefs.GetString("LastNotificationId");
    }

    public static void SetMusicVolume(float volume)
    {
        ObscuredPrefs.SetFloat("MusicVolume", volume);
        ObscuredPrefs.Save();
    }

    public static float GetMusicVolume()
    {
        return ObscuredPrefs.GetFloat("MusicVolume");
    }

    public static void SetAudioEffectVolume(float volume)
    {
        ObscuredPrefs.SetFloat("EffectVolume", volume);
        ObscuredPrefs.Save();
    }

    public static float GetAudioEffectVolume()
    {
        return ObscuredPrefs.GetFloat("EffectVolume");
    }

    /// <summary>
    /// The toggle name is used as the key itself, with no prefix, so it shares the key space with
    /// every other setting here.
    /// </summary>
    public static void SetToggleSetting(string toggleName, int toggleOption)
    {
        ObscuredPrefs.SetInt(toggleName, toggleOption);
        ObscuredPrefs.Save();
    }

    public static int GetToggleSetting(string toggleName)
    {
        return ObscuredPrefs.GetInt(toggleName);
    }
    
    public static void SetSocialMedia(string socialKey, bool value)
    {
        ObscuredPrefs.SetBool("Social_" + socialKey, value);
        ObscuredPrefs.Save();
    }
    
    public static bool GetSocialMedia(string socialKey)
    {
        return ObscuredPrefs.GetBool("Social_" + socialKey);
    }

    /// <summary>
    /// Init writes -3000 here after a version change.
    /// </summary>
    public static void SaveFortuneCoinValue(float ratio)
    {
        ObscuredPrefs.SetFloat("FortuneCoinValue", ratio);
        ObscuredPrefs.Save();
    }

    public static float GetFortuneCoinValue()
    {
        return ObscuredPrefs.GetFloat("FortuneCoinValue");
    }

    public static void SetDateTime(long dateTime)
    {
        ObscuredPrefs.SetLong("DateTime", dateTime);
        ObscuredPrefs.Save();
    }

    public static long GetDateTime()
    {
        return ObscuredPrefs.GetLong("DateTime");
    }

    public static void SetBonusIndex(int bonusIndex)
    {
        ObscuredPrefs.SetInt("BonusIndex", bonusIndex);
        ObscuredPrefs.Save();
    }

    public static int GetBonusIndex()
    {
        return ObscuredPrefs.GetInt("BonusIndex");
    }

    #region Achievements
    public static bool HasAchievements(string listname)
    {
        return ObscuredPrefs.HasKey("Achievement_" + listname);
    }

    public static void SaveAchievements(string listname, string data)
    {
        ObscuredPrefs.SetString("Achievement_" + listname, data);
        ObscuredPrefs.Save();
    }

    public static string GetAchievements(string listname)
    {
        return ObscuredPrefs.GetString("Achievement_" + listname);
    }

    public static void EraseAchievements(string listname)
    {
        ObscuredPrefs.DeleteKey("Achievement_" + listname);
        ObscuredPrefs.Save();
    }
    #endregion

    #region PromotedGames
    public static void SetPromotedGames(PromotionList rewardedGameList)
    {
        ObscuredPrefs.SetString("rewarded_games", StringSerializer.SerializeObject(rewardedGameList));
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Returns null instead of deserializing when nothing is stored or the string is empty.
    /// </summary>
    public static PromotionList GetPromotedGames()
    {
        string pList = ObscuredPrefs.GetString("rewarded_games");

        if (string.IsNullOrEmpty(pList))
        {
            return null;
        }

        return StringSerializer.DeserializeObject<PromotionList>(pList);
    }
    #endregion

    public static long GetLastFortuneWheelTime()
    {
        return ObscuredPrefs.GetLong("LastFortuneVideoTime");
    }

    /// <summary>
    /// Stored with DateTime.ToBinary, so readers turn the long back with DateTime.FromBinary;
    /// unlike the other setters this one does not call Save itself.
    /// </summary>
    public static void SetLastFortuneWheelTime(DateTime time)
    {
        ObscuredPrefs.SetLong("LastFortuneVideoTime", time.ToBinary());
    }

    public static void SetCheaterStartedBefore(bool startedBefore)
    {
        ObscuredPrefs.SetBool("Cheater_FirstTime", startedBefore);
        ObscuredPrefs.Save();
    }

    public static bool GetCheaterStartedBefore()
    {
        return ObscuredPrefs.GetBool("Cheater_FirstTime");
    }

    public static bool GetIsAuthenticatedUser()
    {
        return ObscuredPrefs.GetBool("IsAuthenticatedUser");
    }

    public static void SetIsAuthenticatedUser(bool condition)
    {
        ObscuredPrefs.SetBool("IsAuthenticatedUser", condition);
        ObscuredPrefs.Save();
    }

    public static void SetTermsApprove(bool isApproved)
    {
        ObscuredPrefs.SetBool("TermsApprove", isApproved);
        ObscuredPrefs.Save();
    }

    public static bool GetTermsApprove()
    {
        return ObscuredPrefs.GetBool("TermsApprove");
    }

    /// <summary>
    /// Seconds counted toward the next remote upload, stored so the count carries over to the next
    /// launch.
    /// </summary>
    public static void SetRemoteTimerDelta(float delta)
    {
        ObscuredPrefs.SetFloat("Remote_Timer_Delta", delta);
        ObscuredPrefs.Save();
    }

    public static float GetRemoteTimerDelta()
    {
        return ObscuredPrefs.GetFloat("Remote_Timer_Delta");
    }

    /// <summary>
    /// Counts fixed-step time toward an upload every 600 seconds and stores the partial count every
    /// 60 seconds. If the last checkpoint stored 420 seconds, the next launch starts from 420 and
    /// tries to upload 180 seconds later.
    /// </summary>
    private class FirebaseRemoteTimeChecker : MonoBehaviour
    {
        private const float INNER_DURATION_SECONDS = 60f;
        private const float REMOTE_DURATION_SECONDS = 600f;
        private float innerTimerSeconds;
        private float remoteTimerSeconds;
        private GarnorexFirebaseAuthentication firebaseAuthentication;

        void Start()
        {
            firebaseAuthentication = GarnorexFirebaseAuthentication.GetInstance();

            innerTimerSeconds = 0f;
            // Resumes from the stored count rather than from zero.
            remoteTimerSeconds = SaveManager.GetRemoteTimerDelta();
            Debug.Log("FirebaseRemoteTimeChecker - Start - RemoteTimer : " + remoteTimerSeconds);
        }

        void FixedUpdate()
        {
            // Removes itself once no user is signed in; StartRemoteTimeChecker can create a new
            // checker later.
            if (!firebaseAuthentication.HasUserInfo())
            {
                Destroy(gameObject);
                return;
            }

            // FixedUpdate runs once per fixed step, so adding fixedDeltaTime on each call sums the
            // elapsed fixed time.
            innerTimerSeconds += Time.fixedDeltaTime;
            remoteTimerSeconds += Time.fixedDeltaTime;

            // The counter resets whether or not TryToUpload uploads, so a skipped upload waits
            // another 600 seconds.
            if (remoteTimerSeconds >= REMOTE_DURATION_SECONDS)
            {
                Debug.Log("FirebaseRemoteTimeChecker - Upload User Data");
                TryToUpload();
                // The counter is reset before it is stored, so the next launch counts from zero.
                remoteTimerSeconds = 0f; 
                SaveManager.SetRemoteTimerDelta(remoteTimerSeconds);
            }

            // Checkpoint of the remote count; without it a restart would resume from the last
            // upload or an older checkpoint.
            if (innerTimerSeconds >= INNER_DURATION_SECONDS)
            {
                SaveManager.SetRemoteTimerDelta(remoteTimerSeconds);
                innerTimerSeconds = 0;
                Debug.Log("FirebaseRemoteTimeChecker - (Remote Timer Duration: " + remoteTimerSeconds + ")");
            }
        }

        /// <summary>
        /// Uploads only while RemoteDiffResolver.HasUserDataSynchroned returns true; the check is
        /// called twice, once for the log and once for the decision.
        /// </summary>
        private void TryToUpload()
        {
            Debug.Log("FirebaseRemoteTimeChecker - HasUserDataSynchroned: " + RemoteDiffResolver.HasUserDataSynchroned());
            if (RemoteDiffResolver.HasUserDataSynchroned())
            {
                SaveManager.UploadUserData();
            }
        }
    }
}
