/*
 * Loads the local player's data once per run and saves score, player and shop data on request.
 * When the app pauses, only shop data is saved.
 */
using Assets.com.cyborgAssets.score.olScore;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class SaveManagerSnakeIO : MonoBehaviour {
		public bool autoLoadAwake = true;

		/// <summary>
		/// The flag is static, so it outlives this component and scene reloads. After that,
		/// LoadAllData(true) returns without reloading, while LoadAllData(false) always reloads.
		/// </summary>
		public static bool isDataLoaded = false;

		private void Awake() {
			if (autoLoadAwake) {
				LoadAllData(true);
			}
		}

		[EditorButton]
		public void LoadAllData(bool onlyFirstTime) {
			if (isDataLoaded) {
				if (onlyFirstTime) {
					return;
				}
			}
			isDataLoaded = true;

			ManagersRefs.instance.localPlayer.ioPlayerData.LoadData();
		}

		[EditorButton]
		public void SaveAllData() {
			OLScoreManager.instance.SaveAllData();
			ManagersRefs.instance.localPlayer.ioPlayerData.SaveData();
			ManagersRefs.instance.shopItems.SaveAllData();

		}

		void OnApplicationPause(bool isPaused) {
			if (isPaused) {
				ManagersRefs.instance.shopItems.SaveAllData();
				Debug.Log("Saving shop on pause");
			}
		}
	}
}
