/*
 * Shows localized tips on the main menu. Each enable advances the saved term list and writes the
 * translation of the next term into the menu's tips label. A term with no translation logs an
 * error and yields an empty string. GetCurrentString returns the current tip's translation without
 * advancing.
 */
using Assets.com.cyborgAssets.dataTypes.arrays;
using I2.Loc;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class TipsManagerSnakeIO : MonoBehaviour {
		public ManagersRefs managersRefs;
		

		public SavedListString savedListString;

		void OnEnable() {
			ShowNextLabel();
		}

		public string GetCurrentString() {
			var term = savedListString.GetCurrentItem();
			string ret;
			bool found = LocalizationManager.TryGetTranslation(term, out ret);
			if (!found) {
				Debug.LogError("No translation found for term = " + term + "In tips manager");
				ret = string.Empty;
			}
			return ret;
		}

		public void ShowNextLabel() {
			var term = savedListString.GetNextItem();
			string ret;
			bool found = LocalizationManager.TryGetTranslation(term, out ret);
			if (!found) {
				Debug.LogError("No translation found for term = " + term + "In tips manager");
				ret = string.Empty;
			}
			managersRefs.oMGuiSnakeIOMainMenu.tipsLabel.text = ret;
		}
	}
}
