/*
 * Swaps the menu snake between a black material and its skin's own head and body materials, which
 * marks a locked shop skin. Both directions do nothing unless blackSystemEnabled is set.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.menuSnake {
	public class MenuSnakeBlackBodyModule : MonoBehaviour {
		public MenuSnakeManager menuSnakeManager;

		public bool blackSystemEnabled;

		public Material blackMaterial;

		[Header("Tests")]
		public Material testHeadMaterial;

		public Material testBodyMaterial;

		public bool keepSwitchingMaterials;

		private Material headMaterial;

		private Material bodyPartMaterial;

		private bool nextIsBlack = true;

		[EditorButton]
		public void SetSnakeMaterialBlack() {
			if (!blackSystemEnabled) {
				return;
			}
			var snakeRefs = menuSnakeManager.snakeRefsCore;

			var list = snakeRefs.snakeModule.snakeBodyParts;

			var headRenderer = snakeRefs.snakeSkin_3DModelHeadRefs.headMeshRenderer;
			headRenderer.material = blackMaterial;

			// Body renderers start at index 1, leaving the material of the first snakeBodyParts
			// entry unchanged; the head is set through its own renderer above.
			for (int i = 1; i < list.Count; i++) {
				var bodyPart = list[i];
				bodyPart.bodyMeshRenderer.material = blackMaterial;
			}
		}

		[EditorButton]
		public void SetSnakeMaterialOriginal() {
			if (!blackSystemEnabled) {
				return;
			}
			var snakeRefs = menuSnakeManager.snakeRefsCore;

			var list = snakeRefs.snakeModule.snakeBodyParts;

			var headRenderer = snakeRefs.snakeSkin_3DModelHeadRefs.headMeshRenderer;
			// Originals are read from the snake's skin module, so restoring gives the materials of
			// whichever skin was applied last.
			headRenderer.material = snakeRefs.snakeSkinModule.headMaterial;

			for (int i = 1; i < list.Count; i++) {
				var bodyPart = list[i];
				bodyPart.bodyMeshRenderer.material = snakeRefs.snakeSkinModule.bodyPartMaterial;
			}
		}

		public void StoreSnakeMaterials() {

		}
	}
}
