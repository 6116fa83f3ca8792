/*
 * Animates the menu snake. A looping tween swings the first placeholder parent toward
 * headRightPoint and back, and every frame each following parent eases toward the one before it,
 * so snake parts reparented onto these parents trail the head.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.menuSnake {
	public class MenuSnakeAnimator : MonoBehaviour {
		public MenuSnakeManager menuSnakeManager;

		public float duration = 0.25f;
		public bool zeroX;
		public bool zeroZ;

		public Transform headRightPoint;

		public Ease ease;

		public List<Transform> bodyPartsParents;

		private bool headMovementStarted;

		public void DisableHeadMovement() {
			var list = menuSnakeManager.snakeRefsCore.snakeModule.bodyParts;
			var part = list[0];
			part.DORewind();
		}

		[EditorButton]
		public void StartHeadMovement() {
			if (headMovementStarted) {
				return;
			}
			headMovementStarted = true;
			var part = bodyPartsParents[0];
			part.DORewind();
			// SetLoops(-1, Yoyo) repeats forever, going to headRightPoint and back with the set
			// ease. headMovementStarted keeps a second call from adding another tween.
			part.DOMove(headRightPoint.position, duration).SetLoops(-1, LoopType.Yoyo).SetEase(ease);
		}

		public void Update() {
			menuSnakeManager.snakeRefsCore.snakeModule.GraduallyLookAtPointToLookAtRotation();

			var count = bodyPartsParents.Count;

			var speed = menuSnakeManager.snakeRefsCore.snakeModule.Speed;

			// The follow step grows with speed and frame time, shrinks with minDistanceToHead and
			// is capped at 0.5. Example: 0.02 s at speed 10 with a minDistanceToHead of 0.5 gives
			// 0.4.
			var normalDelta = (Time.smoothDeltaTime / menuSnakeManager.snakeRefsCore.snakeModule.minDistanceToHead) * speed;
			if (normalDelta > 0.5f) {
				normalDelta = 0.5f;
			}

			for (int i = 1; i < count; i++) {
				var current = bodyPartsParents[i];
				var previous = bodyPartsParents[i - 1];
				var lookAtPoint = previous.position;
				// Targets are flattened to y = 0. zeroX or zeroZ keep that axis at the part's own
				// value, so the part follows only along the other axis.
				lookAtPoint.y = 0f;
				if (zeroX) {
					lookAtPoint.x = current.position.x;
				}
				if ( zeroZ) {
					lookAtPoint.z = current.position.z;
				}
				current.position = Vector3.Slerp(current.position, lookAtPoint,normalDelta);
				current.rotation = Quaternion.Slerp(current.rotation, previous.rotation, normalDelta);
			}
		}
	}
}
