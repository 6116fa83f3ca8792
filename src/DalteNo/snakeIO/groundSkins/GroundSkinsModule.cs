/*
 * Applies ground skins. ActivateSkin turns off every listed skin and the previous one, then
 * enables the chosen skin and sets water, camera color and material properties by ground type. It
 * then passes on the skin's energy group and raises GroundSkinChanged. The random, next and
 * previous helpers only pick a skin from list and go through ActivateSkin, with lastSelectedSkin
 * as the shared record of what is active. Every picker needs a non-empty list, since an empty one
 * makes index 0 out of range.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.com.DalteNo.snakeIO.managers;
namespace Assets.com.DalteNo.snakeIO.groundSkins
{
    public class GroundSkinsModule : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        public GameObject waterParent;

        [Header("Tests")]
        public GroundSkin oldBlack;
        public GroundSkin inkScapeGrey;
        public GroundSkin inkScapeGreyLighert1;
        public GroundSkin greenAngled;
        public GroundSkin greenFlat;
        public GroundSkin stripedGrey;
        public GroundSkin polyGrey;
        public GroundSkin white;
        /// <summary>
        /// Written only by ActivateSkin; ActivateSkinRandomDifferent compares against it.
        /// </summary>
        public GroundSkin lastSelectedSkin;

        [Header("List")]
        public List<GroundSkin> list;

        /// <summary>
        /// Starts at -1, so the first Next gives index 0 and the first Previous wraps to the last
        /// skin. Random or direct activations do not update it.
        /// </summary>
        private int selectedGroundIndex_NotReliable = -1; // for next and prev buttons tests

        public void ActivateSkin(GroundSkin groundSkin)
        {
            // The previous skin is deactivated as well, which covers a skin that is not in list,
            // such as one applied directly.
            DeactivateAllGroundSkins();

            if (lastSelectedSkin != null)
            {
                DeactivateSkin(lastSelectedSkin);
            }

            lastSelectedSkin = groundSkin;
            waterParent.SetActive(groundSkin.waterEnabled);
            Camera.main.backgroundColor = groundSkin.cameraColor3;
            // The GameObject type shows the skin's own object. The other types show
            // groundReference and write the material: ColrShader sets _TopColor, textureUnlit sets
            // main texture and tiling, and ColrShaderWithTexture does both.
            switch (groundSkin.groundType)
            {
                case GroundTypesEnum.GameObject:
                    groundSkin.gameObject.SetActive(true);
                    break;
                case GroundTypesEnum.ColrShader:
                    groundSkin.groundReference.SetActive(true);
                    groundSkin.materialReference.SetColor("_TopColor", groundSkin.color);
                    break;
                case GroundTypesEnum.textureUnlit:
                    groundSkin.groundReference.SetActive(true);
                    groundSkin.materialReference.mainTexture = groundSkin.texture;
                    groundSkin.materialReference.mainTextureScale = groundSkin.textureTiling;
                    break;
                case GroundTypesEnum.ColrShaderWithTexture:
                    groundSkin.groundReference.SetActive(true);
                    groundSkin.materialReference.SetColor("_TopColor", groundSkin.color);
                    groundSkin.materialReference.mainTexture = groundSkin.texture;
                    groundSkin.materialReference.mainTextureScale = groundSkin.textureTiling;
                    break;

                default:
                    break;
            }

            // The energy group and the event come after the ground is set up, so listeners see the
            // new skin in place.
            managersRefs.energySkinManager.TryApplySkinGroup(groundSkin.energySkinGroupSO);

            GroundSkinEvents.LaunchGroundSkinChanged();
        }

        public void DeactivateSkin(GroundSkin groundSkin)
        {
            switch (groundSkin.groundType)
            {
                case GroundTypesEnum.GameObject:
                    // For the GameObject type this disables the object that carries the GroundSkin
                    // itself.
                    groundSkin.gameObject.SetActive(false);
                    break;
                case GroundTypesEnum.ColrShader:
                    groundSkin.groundReference.SetActive(false);
                    break;
                case GroundTypesEnum.textureUnlit:
                    groundSkin.groundReference.SetActive(false);
                    break;
                case GroundTypesEnum.ColrShaderWithTexture:
                    groundSkin.groundReference.SetActive(false);
                    break;

                default:
                    break;
            }
        }

        [EditorButton]
        public void DeactivateAllGroundSkins()
        {
            foreach (var groundSkin in list)
            {
                DeactivateSkin(groundSkin);
            }
        }

        [EditorButton]
        public void ActivateSkinRandom()
        {
            // Integer Random.Range excludes the maximum, so with 8 skins the index is 0 to 7.
            int index = Random.Range(0, list.Count);
            ActivateSkin(list[index]);
        }

        [EditorButton]
        public void ActivateNextSkin()
        {
            // With 8 skins, index 7 steps to 8, which wraps to 0.
            selectedGroundIndex_NotReliable++;
            if (selectedGroundIndex_NotReliable < 0)
            {
                selectedGroundIndex_NotReliable = list.Count - 1;
            }

            if(selectedGroundIndex_NotReliable >= list.Count)
            {
                selectedGroundIndex_NotReliable = 0;
            }

            GroundSkin skinToSelect = list[selectedGroundIndex_NotReliable];
            ActivateSkin(skinToSelect);
        }

        [EditorButton]
        public void ActivatePreviousSkin()
        {
            selectedGroundIndex_NotReliable--;
            if (selectedGroundIndex_NotReliable < 0)
            {
                selectedGroundIndex_NotReliable = list.Count - 1;
            }

            if (selectedGroundIndex_NotReliable >= list.Count)
            {
                selectedGroundIndex_NotReliable = 0;
            }

            GroundSkin skinToSelect = list[selectedGroundIndex_NotReliable];
            ActivateSkin(skinToSelect);
        }

        [EditorButton]
        public void ActivateSkinRandomDifferent()
        {
            var lastSkin = lastSelectedSkin;

            // At most 10 random tries, each a full activation that raises GroundSkinChanged. If
            // every try lands on the previous skin it stays active, and with one skin in list it
            // always does.
            for (int i = 0; i < 10; i++)
            {
                ActivateSkinRandom();
                var currentSkin = lastSelectedSkin;
                if(currentSkin != lastSkin)
                {
                    break;
                }
            }
        }
    }
}
