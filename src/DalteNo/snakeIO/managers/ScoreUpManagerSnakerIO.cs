/*
 * Shows the kill message through the kill score-up GUI using the configured viewport position,
 * movement and durations, then tints the shown label with the given color.
 */
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class ScoreUpManagerSnakerIO : MonoBehaviour {
		public ManagersRefs managersRefs;

		[Header("Kill score up")]
		public Vector3 killViewportPosition;
		public Vector3 killDeltaMovement;
		public float killMovementDuration;
		public float killStillDuration;
		public string killMessage = "Kill +1";

		public void ShowKillScoreup(Color color) {
			managersRefs.killScoreUpGUI.ShowScoreUpViewPort(killViewportPosition, killMessage, string.Empty,
				killDeltaMovement, killMovementDuration, killStillDuration, false);
			// The color is set after the show call, on the module the GUI reports as active at
			// that point.
			var killScoreUpModule = managersRefs.killScoreUpGUI.GetActiveScoreUpModule();
			killScoreUpModule.scoreLabel.color = color;
		}
	}
}
