/*
 * Stores a per-key show or hide flag for a notification badge with SaveGame and mirrors it onto an
 * Image. The static methods write the bool under the given key. One overload also writes a data
 * object under that key with a fixed prefix added. An instance reads the bool for its own
 * uniqueSaveID each time it is enabled. The instance Save methods write the flag and set the image
 * at once, so the badge changes without waiting for the next OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

namespace Assets.com.cyborgAssets.gui.oneMethod { 
    public class OneMethodGUIButtonNotification : MonoBehaviour {
        public Image notificationImage;

        /// <summary>
        /// Key for this badge's saved flag; each badge needs its own key, and two badges that share
        /// one key show and hide together.
        /// </summary>
        public string uniqueSaveID = "NotSet";

        private static string uniqueIDPrefix = "OMGUIPrefix";

        public static void SaveShowNotificationStatic(string _uniqueSaveID) {
            SaveGame.Save<bool>(_uniqueSaveID, true);
        }

        public static void SaveShowNotificationStatic(string _uniqueSaveID, OMGUINotificationData data) {
            SaveGame.Save<bool>(_uniqueSaveID, true);
            // The data goes under the prefixed key so it does not overwrite the bool under the
            // bare key: for key "shop" the bool sits at "shop" and the data at "OMGUIPrefixshop".
            SaveGame.Save<OMGUINotificationData>(GetV1UniqueSaveID(_uniqueSaveID), data);
        }

        private static string GetV1UniqueSaveID(string uniqueSaveID) {
            return uniqueIDPrefix + uniqueSaveID;
        }

        public static void SaveHideNotificationStatic(string _uniqueSaveID) {
            SaveGame.Save<bool>(_uniqueSaveID, false);
        }

        public static OMGUINotificationData LoadV1Data(string uniqueSaveID) {
            OMGUINotificationData data;
            string v1UniqueSaveID = GetV1UniqueSaveID(uniqueSaveID);
            if (SaveGame.Exists(v1UniqueSaveID)) {
                data = SaveGame.Load<OMGUINotificationData>(v1UniqueSaveID);
            } else {
                // With nothing saved under the prefixed key, this returns
                // default(OMGUINotificationData) instead of loading.
                data = default;
            }

            return data;
        }

        private void OnEnable() {
            UpdateNotificationState();
        }

        public void UpdateNotificationState() {
            bool showNotification = false;
            // A missing key leaves the badge hidden; the false passed to Load covers the same
            // case.
            if (SaveGame.Exists(this.uniqueSaveID)) {
                showNotification = SaveGame.Load<bool>(this.uniqueSaveID, false);
            }

            if (showNotification) {
                this.notificationImage.enabled = true;
            } else {
                this.notificationImage.enabled = false;
            }
        }

        public void SaveHideNotification() {
            SaveHideNotificationStatic(uniqueSaveID);
            notificationImage.enabled = false;
        }

        public void SaveShowNotification() {
            SaveShowNotificationStatic(uniqueSaveID);
            notificationImage.enabled = true;
        }
    }
}
