/*
 * Editor-button helper that toggles a set of GUI panels together and re-runs safe area adjustment
 * on listed components; it can register itself as a static instance in Awake.
 */
using Assets.com.cyborg3dParty.safeAreaHelper;
using System.Collections.Generic;
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;

namespace Assets.com.DalteNo.snakeIO.fun.iphoneXTesting
{
    public class Fun_SolvingIphoneXBug : MonoBehaviour
    {
    public static Fun_SolvingIphoneXBug instance;

    public bool isSimpleSingleton = true;
    public List<ShowGUIFor> list;
    public List<SafeAreaCyborg> listSafeAreaCyborg;
    private void Awake()
    {
        if(isSimpleSingleton)
        instance = this;
    }

    [EditorButton]
    public void ToggleHiddenGUI()
    {
        // The first entry's canvas decides the new state for all, so list must hold at least one
        // item; mixed states all end opposite to the first.
        bool currentlyActive = list[0].canvas.gameObject.activeSelf;
        bool setActiveTo = !currentlyActive;

        for (int i = 0; i < list.Count; i++)
        {
            if (setActiveTo)
            {
                list[i].ShowGUI();
            }
            else
            {
                list[i].HideGUI();
            }
        }

    }

    [EditorButton]
    public void RefreshAll()
        {
            for (int i = 0; i < listSafeAreaCyborg.Count; i++)
            {
                listSafeAreaCyborg[i].Refresh();
            }
        }

    }
}
