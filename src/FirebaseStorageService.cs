/*
 * Implements IStorageService on the Firebase Realtime Database. An upload replaces the user's
 * whole entry, and every retrieve goes through RetrieveData. RetrieveData turns a missing entry or
 * a failed or cancelled read into null and calls back on Unity's main thread. The user reference
 * is fixed when the object is built, so another user needs a new instance.
 */
using System;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Extensions;
using Newtonsoft.Json;

namespace Stores
{
    /// <summary>
    /// Keeps one user's progress in the Firebase database under "users/&lt;UserId&gt;", as the JSON
    /// of a FirebaseStorageData. Every read fetches that whole entry.
    /// </summary>
    public class FirebaseStorageService : IStorageService
    {
        private DatabaseReference userReference;

        public FirebaseStorageService(FirebaseUser user)
        {
            userReference = FirebaseDatabase.DefaultInstance.GetReference("users").Child(user.UserId);
        }

        public IStorageData CreateEmptyData()
        {
            return new FirebaseStorageData();
        }

        public void UploadUserData(IStorageData storageData)
        {
            // Replaces everything stored for the user with this object's JSON; the call returns
            // before the write completes.
            userReference.SetRawJsonValueAsync(JsonConvert.SerializeObject(storageData));
        }

        public void RetrieveDeviceID(Action<string> onDone)
        {
            // onDone gets null both when no remote data exists and when the stored device ID is
            // null.
            RetrieveData(storageData => onDone(storageData == null ? null : storageData.GetDeviceID()));
        }

        /// <summary>
        /// [experience level, experience points, coins, diamonds], or null when the user has no
        /// remote data.
        /// </summary>
        public void RetrieveSummary(Action<int[]> onDone)
        {
            RetrieveData(storageData => onDone(storageData == null ? null : new int[] {
                storageData.GetExpLevels(),
                storageData.GetExpPoints(),
                storageData.GetCoins(),
                storageData.GetDiamond()
            }));
        }

        public void RetrieveUserData(Action<IStorageData> onDone)
        {
            RetrieveData(storageData => onDone(storageData));
        }

        public void RemoveUserData()
        {
            // Deletes the user's whole entry; the call returns before the deletion completes.
            userReference.RemoveValueAsync();
        }

        private void RetrieveData(Action<FirebaseStorageData> onDone)
        {
            userReference.GetValueAsync().ContinueWithOnMainThread(task =>
            {
                // Fault and cancel are checked before Result is touched, so Result is read only
                // from a completed task.
                if (task.IsFaulted || task.IsCanceled || !task.Result.Exists)
                {
                    onDone(null);
                    return;
                }

                // Deserialized as the concrete FirebaseStorageData, since the interface type
                // cannot be built from JSON.
                onDone(JsonConvert.DeserializeObject<FirebaseStorageData>(task.Result.GetRawJsonValue()));
            });
        }
    }
}
