/*
 * Switches physics between Unity's automatic transform syncing and a once-per-frame manual sync
 * done by the helper's Update. GameManagerSnakeIO.Start turns auto sync back on, so an enable call
 * made before that Start is undone.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms
{
    public class ABTest_SyncTransforms : MonoBehaviour
    {
        public Assets.com.DalteNo.snakeIO.managers.ManagersRefs managersRefs;

        public SyncTransformsHelper syncTransformsHelper;

        [EditorButton]
        public void EnableManualSyncTransforms()
        {
            syncTransformsHelper.enabled = true;
            Physics.autoSyncTransforms = false;
        }

        [EditorButton]
        public void DisableManualSync()
        {
            syncTransformsHelper.enabled = false;
            Physics.autoSyncTransforms = true;
        }
    }
}
