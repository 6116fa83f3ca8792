/*
 * Reads the AddRigidbody flag from Unity Remote Settings, falling back to true when the key is
 * missing, and stores it in a static field on SnakeBodyPart during Awake.
 */
using UnityEngine;
using Assets.com.DalteNo.snakeIO.snake;

namespace Assets.com.DalteNo.snakeIO.managers.remoteSettingsSnakeIO {
	public class RemoteSettings_AddRigidbody : MonoBehaviour {
		const bool defaultAddRigidbody = true;

		void Awake() {
			bool strategy = RemoteSettings.GetBool("AddRigidbody", defaultAddRigidbody);

			SnakeBodyPart.addRigidbodyStatic = strategy;

			Debug.LogFormat("AddRigidbody remote settings = {0} -----------------------", strategy);
		}
	}
}
