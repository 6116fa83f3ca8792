/*
 * Holds a ManagersRefs reference and a private string and defines no behavior.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers {
	public class RemoteSettingsManagerSnakeIO : MonoBehaviour {
		public ManagersRefs managersRefs;

		private string _prename;
	}
}
