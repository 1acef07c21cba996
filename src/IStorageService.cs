using System;

namespace Stores
{
    /// <summary>
    /// Remote store of the signed-in player's progress. Reads answer null when nothing is stored.
    /// </summary>
    public interface IStorageService
    {
        IStorageData CreateEmptyData();
        void UploadUserData(IStorageData storageData);
        void RetrieveDeviceID(Action<string> onDone);
        /// <summary>
        /// Answers [experience level, experience points, coins, diamonds].
        /// </summary>
        void RetrieveSummary(Action<int[]> onDone);
        void RetrieveUserData(Action<IStorageData> onDone);
        void RemoveUserData();
    }
}
