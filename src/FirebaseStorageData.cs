/*
 * Serializable cloud save for one player: experience, coins, diamonds, progress, and per-map
 * dictionaries keyed by map id, exposed through IStorageData's getters and setters.
 * FirebaseStorageService writes the whole object as JSON with Newtonsoft and reads it back the
 * same way, so the public fields are the stored shape. The per-map Get methods expect their
 * matching Has check first.
 */
using System;
using System.Collections.Generic;

namespace Stores
{
    [Serializable]
    public class FirebaseStorageData : IStorageData
    {
        /// <summary>
        /// Read back on its own through FirebaseStorageService.RetrieveDeviceID.
        /// </summary>
        public string DeviceID;
        public int ExpLevels;
        public int ExpPoints;
        public int Coins;
        public int Diamond;
        /// <summary>
        /// No initializer, so it stays null on a fresh object until SetProgressInfo.
        /// </summary>
        public ProgressInfo ProgressInfo;
        /// <summary>
        /// Each per-map dictionary starts empty, so the setters of a fresh object can add entries
        /// at once.
        /// </summary>
        public Dictionary<string, bool> MapPurchased = new Dictionary<string, bool>();
        public Dictionary<string, LevelUnlockInfo> LevelUnlockInfos = new Dictionary<string, LevelUnlockInfo>();
        public Dictionary<string, UpgradeInfo> UpgradeInfos = new Dictionary<string, UpgradeInfo>();
        public Dictionary<string, AchievementContainer> Achievements = new Dictionary<string, AchievementContainer>();
        public Dictionary<string, MapInfo> MapInfos = new Dictionary<string, MapInfo>();

        public string GetDeviceID()
        {
            return DeviceID;
        }

        public void SetDeviceID(string deviceID)
        {
            DeviceID = deviceID;
        }

        public void SetExpLevels(int expLevels)
        {
            ExpLevels = expLevels;
        }

        public void SetExpPoints(int expPoints)
        {
            ExpPoints = expPoints;
        }

        public void SetCoins(int coins)
        {
            Coins = coins;
        }

        public void SetDiamond(int diamond)
        {
            Diamond = diamond;
        }

        public void SetProgressInfo(ProgressInfo progressInfo)
        {
            ProgressInfo = progressInfo;
        }

        /// <summary>
        /// Indexer assignment adds a new map id or overwrites an existing one, so repeated calls
        /// keep the last value; the other per-map setters behave the same.
        /// </summary>
        public void SetMapPurchased(string mapId, bool isPurchased)
        {
            MapPurchased[mapId] = isPurchased;
        }

        public void SetLevelUnlockInfo(string mapId, LevelUnlockInfo levelUnlockInfo)
        {
            LevelUnlockInfos[mapId] = levelUnlockInfo;
        }

        public void SetUpgradeInfo(string mapId, UpgradeInfo upgradeInfo)
        {
            UpgradeInfos[mapId] = upgradeInfo;
        }

        public void SetAchievements(string mapId, AchievementContainer achievements)
        {
            Achievements[mapId] = achievements;
        }

        public void SetMapInfo(string mapId, MapInfo mapInfo)
        {
            MapInfos[mapId] = mapInfo;
        }

        public int GetExpPoints()
        {
            return ExpPoints;
        }

        public int GetExpLevels()
        {
            return ExpLevels;
        }

        public int GetCoins()
        {
            return Coins;
        }

        public int GetDiamond()
        {
            return Diamond;
        }

        public bool HasProgressInfo()
        {
            // False on a fresh object, because ProgressInfo has no initializer.
            return ProgressInfo != null;
        }

        public ProgressInfo GetProgressInfo()
        {
            return ProgressInfo;
        }

        public bool GetMapPurchased(string mapId)
        {
            bool isPurchased;
            // An unknown map id reads as not purchased instead of throwing.
            return MapPurchased.TryGetValue(mapId, out isPurchased) && isPurchased;
        }

        public bool HasLevelUnlockInfo(string mapId)
        {
            return LevelUnlockInfos.ContainsKey(mapId);
        }

        /// <summary>
        /// Indexes directly, so a map id without an entry throws KeyNotFoundException;
        /// HasLevelUnlockInfo checks for it first.
        /// </summary>
        public LevelUnlockInfo GetLevelUnlockInfo(string mapId)
        {
            return LevelUnlockInfos[mapId];
        }

        public bool HasUpgradeInfo(string mapId)
        {
            return UpgradeInfos.ContainsKey(mapId);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown map id; check HasUpgradeInfo first.
        /// </summary>
        public UpgradeInfo GetUpgradeInfo(string mapId)
        {
            return UpgradeInfos[mapId];
        }

        public bool HasMapInfo(string mapId)
        {
            return MapInfos.ContainsKey(mapId);
        }

        public MapInfo GetMapInfo(string mapId)
        {
            // Throws KeyNotFoundException for an unknown map id; check HasMapInfo first.
            return MapInfos[mapId];
        }

        public bool HasAchievements(string mapId)
        {
            return Achievements.ContainsKey(mapId);
        }

        public AchievementContainer GetAchievements(string mapId)
        {
            // Throws KeyNotFoundException for an unknown map id; check HasAchievements first.
            return Achievements[mapId];
        }
    }
}
