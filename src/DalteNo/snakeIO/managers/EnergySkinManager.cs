/*
 * Applies an energy skin group to energy objects. Every child of the instantiation manager's
 * energy parent gets the group, and in play mode every pooled instance of the three energy prefabs
 * gets the small, medium or large skin matching its prefab. TryApplySkinGroup is the gated entry.
 * The trailer methods step through the global group list, store the chosen group on the last
 * selected ground skin and apply it without checking isSystemEnabled. GetEnergySkinFromGroup maps
 * an energy level to a skin with the same thresholds the spawn manager uses.
 */
using Assets.com.DalteNo.snakeIO.energy;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class EnergySkinManager : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        /// <summary>
        /// When false, TryApplySkinGroup returns without touching any energy; the trailer methods
        /// don't read this flag.
        /// </summary>
        public bool isSystemEnabled = true;

        public void TryApplySkinGroup(EnergySkinGroupSO skinGroup)
        {
            if (!isSystemEnabled)
            {
                Debug.Log("Energy system is not enabled, will do nothing");
                return;
            }
            ApplySkinToActiveAndPooledEnergy(skinGroup);
        }

        void ApplySkinToActiveAndPooledEnergy(EnergySkinGroupSO skinGroup)
        {   
            ApplySkinToActiveEnergy(skinGroup);
            //Only do it if we are on playmode, since pooling isn't working in edit mode ( caues exception in editor )
            if(Application.isPlaying)
            {
                ApplySkinToAllPooledEnergy(skinGroup);

            }
            else
            {
                Debug.LogFormat("Didn't apply energy skin to pooled energy - because editor is not playing");
            }
        }

        [EditorButton]
        void ApplySkinToActiveEnergy(EnergySkinGroupSO skinGroup)
        {
            // Every child of the energy parent is expected to carry an EnergySkinModule, and each
            // one receives the whole group rather than a single size skin.
            for (int i = 0; i < managersRefs.instantiationManager.energyParent.childCount; i++)
            {
                var energyEnabled = managersRefs.instantiationManager.energyParent.GetChild(i).GetComponent<EnergySkinModule>();
                energyEnabled.ApplySkinGroup(skinGroup);
            }
        }

        void ApplySkinToAllPooledEnergy(EnergySkinGroupSO skinGroup)
        {
            EnergySkinModule energySkinModule;

            var mediumEnergyList = ObjectPool.GetPooledList_Mine(managersRefs.instantiationManager.snakeEnergyPrefab);
            for (int i = 0; i < mediumEnergyList.Count; i++)
            {
                energySkinModule = mediumEnergyList[i].GetComponent<EnergySkinModule>();
                energySkinModule.ApplySkin(skinGroup.smallEnergy);
            }

            var energymediumList = ObjectPool.GetPooledList_Mine(managersRefs.instantiationManager.snakeEnergyPrefabMedium);
            for (int i = 0; i < energymediumList.Count; i++)
            {
                energySkinModule = energymediumList[i].GetComponent<EnergySkinModule>();
                energySkinModule.ApplySkin(skinGroup.mediumEnergy);
            }

            var energyLargeList = ObjectPool.GetPooledList_Mine(managersRefs.instantiationManager.snakeEnergyPrefabLarge);
            for (int i = 0; i < energyLargeList.Count; i++)
            {
                energySkinModule = energyLargeList[i].GetComponent<EnergySkinModule>();
                energySkinModule.ApplySkin(skinGroup.largeEnergy);
            }
        }

        public EnergySkinSO GetEnergySkinFromGroup(EnergySkinGroupSO skinGroup, int energyLevel)
        {
            // Levels below 2 are small, above 3 large, and 2 or 3 medium; for example level 1
            // gives small, 3 gives medium, 5 gives large.
            if(energyLevel < 2 )
            {
                return skinGroup.smallEnergy;
            }
            else if( energyLevel > 3)
            {
                return skinGroup.largeEnergy;
            }
            else
            {
                return skinGroup.mediumEnergy;
            }
        }

        /// <summary>
        /// Starts at -1 so the first Trailer_NextSkin selects index 0.
        /// </summary>
        int trailer_lastSelectedSkinIndex_NotReliable = -1;

        [EditorButton]
        public void Trailer_NextSkin()
        {
            trailer_lastSelectedSkinIndex_NotReliable=  trailer_lastSelectedSkinIndex_NotReliable + 1;
            Trailer_NextSkinHelper();
        }

        [EditorButton]
        public void Trailer_PreviousSkin()
        {
            trailer_lastSelectedSkinIndex_NotReliable = trailer_lastSelectedSkinIndex_NotReliable - 1;
            Trailer_NextSkinHelper();
        }

        void Trailer_NextSkinHelper()
        {
            int listCount = ManagersRefs.instance.energySkinGroupsList.list.Count;

            // Wraps both ways: with 4 groups, stepping past index 3 gives 0 and stepping back from
            // 0 gives 3. The list must not be empty, since an element is still read afterwards.
            if (trailer_lastSelectedSkinIndex_NotReliable >= listCount)
            {
                trailer_lastSelectedSkinIndex_NotReliable = 0;
            }
            if (trailer_lastSelectedSkinIndex_NotReliable < 0)
            {
                trailer_lastSelectedSkinIndex_NotReliable = listCount - 1;
            }
            var nextEnergySkinGroup = ManagersRefs.instance.energySkinGroupsList.list[trailer_lastSelectedSkinIndex_NotReliable];

            if(managersRefs.groundSkinsModule.lastSelectedSkin != null)
            {
                // Storing the group on the ground skin means later spawns, which read the skin
                // group from lastSelectedSkin, use it too.
                managersRefs.groundSkinsModule.lastSelectedSkin.energySkinGroupSO = nextEnergySkinGroup;
            }
            ApplySkinToActiveAndPooledEnergy(nextEnergySkinGroup);
        }


    }
}
