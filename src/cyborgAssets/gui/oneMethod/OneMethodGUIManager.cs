/*
 * Declares an empty ScriptableObject type with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OneMethodGUIManager : ScriptableObject
    {
    }
}
