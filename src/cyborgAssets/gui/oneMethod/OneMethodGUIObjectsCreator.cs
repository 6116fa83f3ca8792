using UnityEngine;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    //this is not a singleton cuz its not a monobehaviour
    public class OneMethodGUIObjectsCreator : ScriptableObject
    {
    }
}
