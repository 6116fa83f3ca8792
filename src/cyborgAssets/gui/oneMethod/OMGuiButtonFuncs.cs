/*
 * Marks one method with EditorButton; it calls ShowGUI on the shared OMGuiCredits instance.
 */
using UnityEngine;

namespace Assets.com.cyborgAssets.gui.oneMethod {
    public class OMGuiButtonFuncs : MonoBehaviour {

        [EditorButton]
        public void ShowOMGuiCredits() {
            OMGuiCredits.instance.ShowGUI();
        }
    }
}
