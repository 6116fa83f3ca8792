/*
 * Switches between the main-menu showcase and the gameplay view. Showing enables the menu camera,
 * snake, ground and menu objects, disables the gameplay follow camera, applies the selected shop
 * skin and tweens the menu camera to its menu pose. ShopActions tweens the same camera to the shop
 * pose, and hiding reverses the enables. The MainCamera tag sits on the menu camera only while it
 * is shown, so Camera.main lookups follow whichever view is active.
 */
using Assets.com.cyborgAssets.camera;
using Assets.com.DalteNo.snakeIO.managers.menuSnake;
using Assets.com.DalteNo.snakeIO.snake;
using DG.Tweening;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class MenuSnakeManager : MonoBehaviour {
		public ManagersRefs managersRefs;

		public MenuSnakeSkinModule menuSnakeSkinModule;

		public MenuSnakeAnimator menuSnakeAnimator;

		public MenuSnakeBlackBodyModule menuSnakeBlackBodyModule;

		public SnakeRefsCore snakeRefsCore;

		[Header("Tween")]
		public float duration = 1f;

		public Transform menuCameraPoint;

		public Transform shopCameraPoint;

		public GameObject menuCamera;

		public GameObject menuSnake;

		public GameObject menuGround;

		public GameObject menuObject;

		public bool useMenuGround = true;

		public bool autoStartActions = true;

		private void Start() {
			Debug.Log("MenuSnakeManager_Start----------");
			if (autoStartActions) {
				ShowMenuSnakeActions();
				// Start hides the ground after the show call, so it is turned off when
				// useMenuGround is false.
				if (!useMenuGround) {
					menuGround.SetActive(false);
				}
			}
		}
		[EditorButton]
		public void ShowMenuSnakeActions() {
			menuCamera.SetActive(true);
			menuSnake.SetActive(true);

			if (useMenuGround) {
				menuGround.SetActive(true);
			}

			CameraFollowCyborg.instance.cameraMine.enabled = false;

			menuCamera.tag = "MainCamera";

			menuSnakeSkinModule.ApplySelectedShopSkin();

			// DORewind resets and pauses any tweens already on the camera transform, so a show
			// started during a shop tween doesn't leave two move tweens competing. Both the move
			// and the rotate take duration seconds.
			menuCamera.transform.DORewind();
			menuCamera.transform.DOMove(menuCameraPoint.position, duration);
			menuCamera.transform.DORotate(menuCameraPoint.eulerAngles, duration);
			menuObject.SetActive(true);
		}

		[EditorButton]
		public void ShopActions() {
			menuCamera.transform.DORewind();
			menuCamera.transform.DOMove(shopCameraPoint.position, duration);
			menuCamera.transform.DORotate(shopCameraPoint.eulerAngles, duration);
		}
		[EditorButton]
		public void HideMenuSnakeActions() {
			CameraFollowCyborg.instance.cameraMine.enabled = true;

			menuCamera.SetActive(false);

			// Taking the MainCamera tag off the menu camera stops Camera.main from returning it
			// once gameplay resumes.
			menuCamera.tag = "Noneeeeeeeeeeeeeeeeeeeee";

			menuSnake.SetActive(false);

			// The ground is disabled here whatever useMenuGround is set to.
			menuGround.SetActive(false);

			menuObject.SetActive(false);

		}
	}
}
