/*
 * A timer registered in Start drives UpdateScores, which ranks all snakes by points and refreshes
 * the in-game leaderboard. Each update sorts the snake list in descending order and moves the
 * crown to the leader. It points the off-screen indicator at the leader, or at the runner-up when
 * the local player leads, and writes a percentage-and-name line into each scoreboard row. When the
 * local player ranks fifth or lower, the last row is given over to the local player's entry.
 */
using Assets.com.cyborg3dParty.offscreenIndicator;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.ioGames.crown;
using Assets.com.cyborgAssets.utils.strings;
using Assets.com.DalteNo.snakeIO.snake;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class ScoreBoardManagerSnakeIO : MonoBehaviour {
		[Header("Crown")]
		public bool disableCrownSystem = false;


		[Header("Offscreen indicator")]
		public bool enableOffscreenIndicator = true;
		public bool enableSecondLargetSnakeIndicator = true;
		[Tooltip("Offscreen indicator will be shown after this score percentage")]
		public float crownOffscreenIndicatorRatioThreshold = 0.01f;

		[Header("Snakes sorted list")]
		public List<SnakeRefsCore> allPlayers;

		private StringBuilder stringBuilder;

		Timer updateTimer;

		void Awake() {
			stringBuilder = new StringBuilder();
		}

		private void Start() {
			allPlayers = ManagersRefs.instance.snakesList;

			// The stored timer is cancelled before a new one is registered, so only the newly
			// registered timer is kept in updateTimer.
			Timer.Cancel(updateTimer);
			updateTimer = Timer.Register(1, UpdateScores, null, true, false, this);
		}
		public void CancelUpdateTimer__________TrailerONLY() {
			Timer.Cancel(updateTimer);
		}


		[EditorButton]
		public void UpdateScores() {
			//sorting entire list
			allPlayers.Sort((x, y) => y.ioPlayerData.GetPoints().CompareTo(x.ioPlayerData.GetPoints()));

			if (OMGUI_SnakeIO_InGameScoreBoard.instance == null) {
				Debug.LogError("scoreboard gui instance is null, will return");
				return;
			}

			if (OMGUI_SnakeIO_InGameScoreBoard.instance.list == null) {
				Debug.LogError("scoreboard GUI LIST IS NULL, will return");
				return;
			}

			var list = OMGUI_SnakeIO_InGameScoreBoard.instance.list;
			int playerPosition = -1;

			// The crown is switched only when the leader changes: the last crowned snake's crown
			// is hidden, and the new leader's crown is shown and remembered in the static field.
			if (!disableCrownSystem && CrownModuleCyborg.lastActiveInstance != allPlayers[0].snakeHeadModule.crownModuleCyborg) {
				if (CrownModuleCyborg.lastActiveInstance != null) {
					CrownModuleCyborg.lastActiveInstance.gameObject.SetActive(false);
				}
				allPlayers[0].snakeHeadModule.crownModuleCyborg.gameObject.SetActive(true);
				CrownModuleCyborg.lastActiveInstance = allPlayers[0].snakeHeadModule.crownModuleCyborg;
			}
			
			if (enableOffscreenIndicator) {
				var candidate = allPlayers[0];
				var crownColor = OffScreenIndicatorCyborg.instance.crownColorGold;

				if (enableSecondLargetSnakeIndicator) {
					// When the local player leads, the indicator tracks the second snake in silver
					// instead, which needs at least two snakes in the list.
					if (allPlayers[0].IsLocalPlayer()) {
						candidate = allPlayers[1];
						crownColor = OffScreenIndicatorCyborg.instance.crownColorSilver;
					}
				}


				var points = candidate.ioPlayerData.GetPoints();
				if (ManagersRefs.instance.progressAndScoreManager.GetProgressRatioFromPoints(points) >= this.crownOffscreenIndicatorRatioThreshold) {
					OffScreenIndicatorCyborg.instance.SetTarget(candidate.snakeHeadModule.transform, candidate.snakeSkinModule.selectedSkin.color, crownColor);
					OffScreenIndicatorCyborg.instance.ShowIfHidden();
				} else {
					OffScreenIndicatorCyborg.instance.HideIfShow();
				}

			}

			for (int i = 0; i < allPlayers.Count; i++) {
				if (allPlayers[i].playerType == PlayerType.LocalPlayer) {
					playerPosition = i;
				}

				// Rows stop at list.Count, but the loop keeps going so the local player's rank is
				// still found.
				if (i >= list.Count) {
					continue;
				}

				var snakeRefs = allPlayers[i];
				var scoreBoardModule = list[i];

				var color = snakeRefs.ioPlayerData.playerColor;
				var playerName = snakeRefs.ioPlayerData.playerName;
				var score = snakeRefs.ioPlayerData.GetPoints();

				// The row text is the snake's progress percentage, a space, then its name. The
				// shared StringBuilder is cleared by setting Length to 0 before each line.
				var state = StringFormatterCyborg.GetPercentage_DD_FF(ManagersRefs.instance.progressAndScoreManager.GetProgressRatioFromPoints(score));

				stringBuilder.Length = 0;
				var text = stringBuilder.
					Append(state).Append(" ").
					Append(playerName).
					ToString();

				scoreBoardModule.SetColorAndText(text, color);
			}

			// An index of 4 or higher means fifth place or lower, and the last row is then
			// overwritten with the local player's line. Example: with 5 rows and the local player
			// at index 8, the board shows ranks 1 to 4, then the local player in row 5.
			if (playerPosition > 3) {
				var snakeRefs = allPlayers[playerPosition];
				var scoreBoardModule = list[list.Count - 1];

				var color = snakeRefs.ioPlayerData.playerColor;
				var playerName = snakeRefs.ioPlayerData.playerName;
				var score = snakeRefs.ioPlayerData.GetPoints();

				var state = StringFormatterCyborg.GetPercentage_DD_FF(ManagersRefs.instance.progressAndScoreManager.GetProgressRatioFromPoints(score));

				stringBuilder.Length = 0;
				var text = stringBuilder.
					Append(state).Append(" ").
					Append(playerName).
					ToString();

				scoreBoardModule.SetColorAndText(text, color);
			}
		}
	}
}
