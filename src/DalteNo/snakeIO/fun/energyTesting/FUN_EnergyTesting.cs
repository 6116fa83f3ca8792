/*
 * Editor-button helper that spawns many copies of a prefab, destroys them, and asks Unity to
 * unload unused assets, for testing energy objects in bulk.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.fun.energyTesting
{
    public class FUN_EnergyTesting : MonoBehaviour
    {
    public int targetCount;
    public GameObject prefabToInstantiate;
    public Transform parent;

    [NotReorderable]
    public List<GameObject> list;

        [EditorButton]
        public void Instantiate()
        {
            Vector3 pos = Vector3.zero;
            for (int i = 0; i < targetCount; i++)
            {
                // Objects are spaced 2 units along x, so i = 3 lands at x = 6; repeated calls
                // reuse the same positions.
                pos.x = (i * 2);

                GameObject newobj = Instantiate(prefabToInstantiate, pos, Quaternion.identity, parent);
                list.Add(newobj);
            }

            Debug.LogFormat("Added {0} objects, list length = {1}", targetCount, list.Count);
        }

        [EditorButton]
        public void DestroyListItems()
        {
            // Destroy only queues removal, so clearing the list afterwards drops the references to
            // the destroyed objects.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Destroy(list[i]);
            }
            list.Clear();

        }


        [EditorButton]
        public void UnloadUnusedResources()
        {

            Resources.UnloadUnusedAssets();
        }
    }
}
