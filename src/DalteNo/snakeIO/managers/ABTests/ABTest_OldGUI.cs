/*
 * Picks one of three main menu variants by cohort: "OldGUI" and "V3ArrowsGUI" get those menus, and
 * every other cohort gets the new one. Each activation hides the other two and shows its own, then
 * sets the menu snake's black-body system. It repoints OMGuiSnakeIOMainMenu.instance and
 * managersRefs.oMGuiSnakeIOMainMenu, so code going through those references reaches the shown
 * menu. Finally it copies the current tip into that menu's tips label.
 */
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_OldGUI : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        public OMGuiSnakeIOMainMenu oldGUI;
        public OMGuiSnakeIOMainMenu newGUI;
        public OMGuiSnakeIOMainMenu V3ArrowsGUI;

        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if (cohorot == "OldGUI")
            {
                Debug.LogFormat("will activate old gui, cohorot = {0}------------------------------------------------------------------", cohorot);
                ActivateOldGUI();
            }else if(cohorot == "V3ArrowsGUI")
            {
                Debug.LogFormat("will activate arrows gui, cohorot = {0}------------------------------------------------------------------", cohorot);
                ActivateV3ArrowsGUI();
            }
            else
            {
                Debug.LogFormat("will use default new gui, cohorot = {0}------------------------------------------------------------------", cohorot);
                ActivateNewGUI();
            }
        }

        [EditorButton]
        void ActivateOldGUI()
        {
            newGUI.HideGUI();
            V3ArrowsGUI.HideGUI();
            oldGUI.ShowGUI();
            managersRefs.menuSnakeManager.menuSnakeBlackBodyModule.blackSystemEnabled = false;
            // MainMenuGUISnakeIO reads the menu through this static, so the chosen variant
            // receives the progress and name data.
            OMGuiSnakeIOMainMenu.instance = oldGUI;
            managersRefs.oMGuiSnakeIOMainMenu = oldGUI;
            oldGUI.tipsLabel.text = managersRefs.tipsManagerSnakeIO.GetCurrentString();
        }

        [EditorButton]
        void ActivateNewGUI()
        {
            newGUI.ShowGUI();
            V3ArrowsGUI.HideGUI();
            oldGUI.HideGUI();
            managersRefs.menuSnakeManager.menuSnakeBlackBodyModule.blackSystemEnabled = false;
            OMGuiSnakeIOMainMenu.instance = newGUI;
            managersRefs.oMGuiSnakeIOMainMenu = newGUI;
            newGUI.tipsLabel.text = managersRefs.tipsManagerSnakeIO.GetCurrentString();
        }

        [EditorButton]
        void ActivateV3ArrowsGUI()
        {
            newGUI.HideGUI();
            oldGUI.HideGUI();
            V3ArrowsGUI.ShowGUI();
            // Only this variant turns the black-body system on.
            managersRefs.menuSnakeManager.menuSnakeBlackBodyModule.blackSystemEnabled = true;
            V3ArrowsGUI.noAdsButton.gameObject.SetActive(true);
            // Start is called directly, right after the button is activated, so its setup runs
            // now.
            V3ArrowsGUI.noAdsButton.Start();

            OMGuiSnakeIOMainMenu.instance = V3ArrowsGUI;
            managersRefs.oMGuiSnakeIOMainMenu = V3ArrowsGUI;
            V3ArrowsGUI.tipsLabel.text = managersRefs.tipsManagerSnakeIO.GetCurrentString();
        }

    }
}
