/*
 * Tracks whether a second chance is still available in the current run and revives the local
 * player after a rewarded ad. Revival resets the snake's size, moves it to the playfield center,
 * points the follow camera at its head and unpauses it. It then re-adds the kills and points
 * stored when the snake was destroyed. Helper methods relocate snakes to random energy spawn
 * positions, either through each AI's destroyer module or by sampling positions far enough from a
 * given point.
 */
using Assets.com.cyborgAssets.camera;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class SecondChanceManager : MonoBehaviour {
		public ManagersRefs managersRefs;

		public bool secondChanceEnabled = true;

		[Header("Public for debug")]
		[SerializeField]
		private bool secondChanceUsedThisRun = false;

		[Header("MoveSnakesAwayFromPosition()")]
		public float nearbyDistance = 15;
		public int forLoopTries = 5000;

		public void ResetSecondChanceUsedThisRun() {
			secondChanceUsedThisRun = false;
		}

		/// <summary>
		/// True only when the feature is enabled and no revival has been used since the last reset.
		/// </summary>
		public bool IsSecondChanceAvailable() {
			var ret = false;
			if (secondChanceEnabled && !secondChanceUsedThisRun) {
				ret = true;
			}
			return ret;
		}

		[EditorButton]
		public void MoveAllSnakesAwayFromPlayer() {
			for (int i = 0; i < managersRefs.snakesList.Count; i++) {
				var snake = managersRefs.snakesList[i];
				if (snake.IsAI()) {
					snake.SnakeDestroyerModule.MoveSnakeToNewPosition();
				}
			}
		}

		public void MoveSnakeAwayFromPosition(SnakeRefsCore targetSnake, Vector3 positionToAvoid) {
			var candidatePos = managersRefs.EnergySpawnManager.GetRandomPosition();
			var nearbyDistanceSqr = nearbyDistance * nearbyDistance;
			// Sampling keeps drawing while the candidate lies within nearbyDistance of
			// positionToAvoid and stops at the first one at or beyond it. After forLoopTries
			// draws, the last candidate is used even if it is still close. Squared distances avoid
			// a square root, so 15 becomes 225.
			for (int i = 0; i < forLoopTries; i++) {
				bool isFarFromPlayer = false;

				var distanceToPosSqr = (positionToAvoid - candidatePos).sqrMagnitude;
				if (distanceToPosSqr < nearbyDistanceSqr) {
					isFarFromPlayer = true;
				}

				if (!isFarFromPlayer) {
					break;
				}

				candidatePos = ManagersRefs.instance.EnergySpawnManager.GetRandomPosition();
			}

			targetSnake.snakeModule.MoveSnakeToImmediate(candidatePos);
		}


		public void MoveSnakeAwayFromGroundCenter(SnakeRefsCore targetSnake) {
			MoveSnakeAwayFromPosition(targetSnake, managersRefs.playfieldCenter.position);
		}


		[EditorButton]
		public void MoveAllAIAwayFromCenter() {
			for (int i = 0; i < managersRefs.snakesList.Count; i++) {
				var snake = managersRefs.snakesList[i];
				if (snake.IsAI()) {
					MoveSnakeAwayFromGroundCenter(snake);
				}
			}
		}

		[EditorButton]
		public void RewardedAdWatchedActions() {
			Debug.Log("----------------------");

			// Marked used first, so IsSecondChanceAvailable returns false from here on until a
			// reset.
			secondChanceUsedThisRun = true;

			var snakeRefs = managersRefs.localPlayer;

			//reset size
			snakeRefs.snakeSizeModule.ResetSnakeSizeAndAllParamsAndPoints();

			//invincibilty
			snakeRefs.SnakeDestroyerModule.MakeInvinsibleFor(2);

			// isDestroyed is held true while the snake is moved, unpaused and given back its
			// points. It is set false afterwards, together with a second two-second invincibility
			// call.
			snakeRefs.SnakeDestroyerModule.isDestroyed = true;

			//camera move
			snakeRefs.snakeModule.MoveSnakeToImmediate(managersRefs.playfieldCenter.position);
			CameraFollowCyborg.instance.target = snakeRefs.snakeHeadModule.transform;
			CameraFollowCyborg.instance.enabled = true;
			CameraFollowCyborg.instance.ResetOffsetAndReposition();

			snakeRefs.snakeController.UnPauseSnake();

			var beforeDestroyedKillCount = snakeRefs.SnakeDestroyerModule.beforeDestroyedKillCount;
			var beforeDestroyedPoints = snakeRefs.SnakeDestroyerModule.beforeDestroyedPoints;
			// The totals recorded before destruction are read from the destroyer module after the
			// size reset and restored through AddPointsAndKillsStepByStep.
			AddPointsAndKillsStepByStep(snakeRefs, beforeDestroyedPoints, beforeDestroyedKillCount);

			snakeRefs.SnakeDestroyerModule.MakeInvinsibleFor(2);
			snakeRefs.SnakeDestroyerModule.isDestroyed = false;

			snakeRefs.SnakeDestroyerModule.ResetLostStatus();

			OneMethodGUITopNotification.instance.ShowNotificationDefaultDuration(null, "You got a second chance !");
			Debug.Log("==============");
		}
		public void AddPointsAndKillsStepByStep(SnakeRefsCore targetSnake, long beforeDestructionPoints, int beforeDestructionKillCount) {
			// Each pass sets KillCount to the full stored total and refreshes the kill GUI,
			// repeated once per stored kill; zero kills skip this.
			for (int i = 0; i < beforeDestructionKillCount; i++) {
				targetSnake.ioPlayerData.KillCount = beforeDestructionKillCount;
				targetSnake.snakeKillModule.UpdateGUI();
			}

			var chunkPoints = 100;
			// Points are added in chunks of 100 plus a remainder: 1234 gives 12 calls of 100 and
			// one of 34. Below 100 only the remainder call runs, with 0 for no points.
			var loopTimes = ((int)(beforeDestructionPoints / (float)chunkPoints));
			var extraPoints = (long)(beforeDestructionPoints - (loopTimes * (float)chunkPoints));

			for (int i = 0; i < loopTimes; i++) {
				targetSnake.ioPlayerData.AddPoints(chunkPoints);
			}

			targetSnake.ioPlayerData.AddPoints(extraPoints);
		}

		void Awake() {
		}
	}
}
