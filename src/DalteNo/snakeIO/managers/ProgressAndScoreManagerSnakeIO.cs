/*
 * Converts points into a progress ratio against targetScore and pushes the current and best ratios
 * to the level progress bar. UpdatePlayerScore also stores the score and feeds a percentage to the
 * points achievement.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.score.olScore;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class ProgressAndScoreManagerSnakeIO : MonoBehaviour {
		/// <summary>
		/// Every ratio divides by this value, so it must be non-zero; float division by zero gives
		/// infinity or NaN instead of throwing.
		/// </summary>
		public long targetScore = 20000;

		public long testScore = 10;

		private void Start() {
			UpdatePlayerScore(0);
			var saved = OLScoreManager.instance.Highscore;
			OneMethodGUILevelProgressBar.instance.UpdateProgressBar(0f, (float)saved / (float)targetScore);
		}

		public float GetProgressRatioFromPoints(long points) {
			float ratio = (float)points / (float)targetScore;
			return ratio;
		}

		public float GetProgressRatio() {
			long points = OLScoreManager.instance.Score;
			float ratio = (float)points / (float)targetScore;
			return ratio;
		}

		public float GetBestRatio() {
			long points = OLScoreManager.instance.Highscore;
			return (float)points / (float)targetScore;
		}

		public void UpdatePlayerScore(long newPoints) {
			OLScoreManager.instance.SetScore(newPoints);
			var ratio = (float)newPoints / (float)targetScore;
			var bestRatio = GetBestRatio();
			OneMethodGUILevelProgressBar.instance.UpdateProgressBar(ratio, bestRatio);

			// The achievement gets the ratio as a whole percentage: 5000 points against 20000 is
			// 0.25, sent as 25. Ratios above 1 give values above 100.
			ManagersRefs.instance.shopItems.SetPointsOfAchievementTypeNoSave("Points_Achievement", (int)(ratio*100f));
		}
	}
}
