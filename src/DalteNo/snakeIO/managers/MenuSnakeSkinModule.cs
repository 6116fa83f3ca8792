/*
 * Dresses the menu snake in a shop skin and poses it on the menu animator's placeholder parents.
 * ApplySkin is the shared path: it restores the original materials, stops the head tween and
 * applies the skin through the snake's own skin module. It then reparents each snake body part
 * onto the matching animator parent, restarts head movement and turns the snake black when the
 * shop item is still locked. The menu manager requests the selected item, while the temporarily
 * selected item is applied each time the shop raises its change event during the time this
 * component is enabled.
 */
using Assets.com.cyborgAssets.shop;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class MenuSnakeSkinModule : MonoBehaviour {
		public MenuSnakeManager menuSnakeManager;

		public SnakeRefsCore snakeRefsCore;

		public Transform snakePartsParent;

		public Transform headTransform;

		public Transform pointToLookAt;

		public List<Transform> bodyPartsList;

		public SnakeSkinSO testSkin;

		[Tooltip("Auto disables the edit time snake ( editor snake that serves as a visual reference )")]
		public bool autoDisableEditingSnake = true;

		/// <summary>
		/// Each placeholder part carries an editor reference visual as its first child, which is
		/// hidden at runtime; parts without children are skipped.
		/// </summary>
		private void Start() {
			if (autoDisableEditingSnake) {
				for (int i = 0; i < bodyPartsList.Count; i++) {
					var bodyPart = bodyPartsList[i];
					var go = bodyPart.childCount > 0 ? bodyPart.GetChild(0) : null;
					if (go == null) {
						continue;
					}
					go.gameObject.SetActive(false);
				}
			}
		}

		private void OnEnable() {
			ShopItems.TemporarySelectedItemChanged += OnTemporarySkinChanged;
		}

		/// <summary>
		/// Unsubscribing pairs with OnEnable, so a disabled module receives no skin events.
		/// Restoring materials keeps a locked preview from leaving the snake black.
		/// </summary>
		private void OnDisable() {
			ShopItems.TemporarySelectedItemChanged -= OnTemporarySkinChanged;
			menuSnakeManager.menuSnakeBlackBodyModule.SetSnakeMaterialOriginal();
		}
		[EditorButton]
		void OnTemporarySkinChanged() {
			var shopItem = menuSnakeManager.managersRefs.shopItems.GetTemporarySelectedItem();
			var skin = shopItem.snakeIOSkinSO;
			if (skin == null) {
				Debug.LogError("temporary selected item is null, will do nothing, this shouldn't happen");
				return;
			}
			ApplySkin(skin, shopItem);
		}
		[EditorButton]
		public void ApplySelectedShopSkin() {
			var shopItem = menuSnakeManager.managersRefs.shopItems.GetSelectedItem();
			var skin = shopItem.snakeIOSkinSO;
			ApplySkin(skin, shopItem);
		}

		[EditorButton]
		public void ApplyTemporarySelectedSkin() {
			var shopItem = menuSnakeManager.managersRefs.shopItems.GetTemporarySelectedItem();
			var skin = shopItem.snakeIOSkinSO;
			if (skin == null) {
				Debug.LogError("temporary selected item is null, will return");
				return;
			}
			ApplySkin(skin, shopItem);
		}

		/// <summary>
		/// shopItem defaults to null, and in that case the lock check at the end is skipped and the
		/// snake keeps its original materials.
		/// </summary>
		public void ApplySkin(SnakeSkinSO skin, ShopSingleItem shopItem = null) {
			// Materials are restored first, so switching from a locked skin to an unlocked one
			// doesn't carry the black material over.
			menuSnakeManager.menuSnakeBlackBodyModule.SetSnakeMaterialOriginal();
			menuSnakeManager.menuSnakeAnimator.DisableHeadMovement();

			snakeRefsCore.snakeModule.pointToLookAtGradually = pointToLookAt;

			var skinModule = snakeRefsCore.snakeSkinModule;

			skinModule.ApplySkin(skin);

			for (int i = 0; i < snakeRefsCore.snakeModule.bodyParts.Count; i++) {

				// Each snake body part needs a prepared placeholder, and indexes past
				// bodyPartsList.Count are logged and left where they are. Example: 12 snake parts
				// and 10 placeholders leave parts 10 and 11 unmoved.
				if (i >= bodyPartsList.Count) {
					Debug.LogError("Menu snake parts are more than prepared parts, create more temporary parts in the editor( that simply act as position reference )");
					continue;
				}

				var bodyPartParent = menuSnakeManager.menuSnakeAnimator.bodyPartsParents[i];

				var bodyPart = snakeRefsCore.snakeModule.bodyParts[i];
				bodyPart.SetParent(bodyPartParent);
				// Zeroing the local position and rotation snaps the part onto its parent, so from
				// then on the animator moves the part by moving the parent.
				bodyPart.localPosition = Vector3.zero;
				bodyPart.localRotation = Quaternion.identity;
			}

			// Called after reparenting. StartHeadMovement returns at once if movement has already
			// started, so repeated skin changes don't stack tweens.
			menuSnakeManager.menuSnakeAnimator.StartHeadMovement();

			if (shopItem != null) {
				if (!shopItem.savedData.isUnlocked) {
					menuSnakeManager.menuSnakeBlackBodyModule.SetSnakeMaterialBlack();
				}

			}
		}
	}
}
