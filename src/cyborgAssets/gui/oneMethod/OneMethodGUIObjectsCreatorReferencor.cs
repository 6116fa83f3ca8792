using UnityEngine;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    //this class is here so we don't pass the game objects around it, instead we would pass this class that references those game objects
    public class OneMethodGUIObjectsCreatorReferencor : MonoBehaviour
    {
        /// <summary>
        /// Assigned asset that holds the objects creator, so this component is passed around
        /// instead of the separate objects.
        /// </summary>
        public OneMethodGUIObjectsCreator objectsCreator;
    }
}
