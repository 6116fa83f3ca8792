/*
 * Applies snake skins and, for AI snakes, keeps their skin distinct from the local player's.
 * ApplySkin swaps the head model and records the body prefab. It then rebuilds the body and
 * updates the player colour and outline, and for the local player it also tints the progress bar.
 * When the local player's skin or the ground skin changes, each enabled AI snake with
 * localPlayerUniqueSkinEnabled rechecks its skin for a clash. Editor buttons apply the shop
 * selection, a random skin or a test skin, or step through the skin list.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.shop;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.com.DalteNo.snakeIO.snakeSkins
{
    public class SnakeSkinModule : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;

        /// <summary>
        /// Gate for the clash check run on skin-change events. When it is false, AI snakes may keep
        /// a skin that matches the local player's.
        /// </summary>
        public bool localPlayerUniqueSkinEnabled = false; 

        public SnakeSkinSO testSkin;
        public SnakeSkinSO selectedSkin;

        /// <summary>
        /// Filled by ApplySkin from the prefab's shared materials, or left null when the prefab
        /// lacks the needed renderer reference.
        /// </summary>
        [System.NonSerialized] public Material bodyPartMaterial;
        [System.NonSerialized] public Material headMaterial;

        /// <summary>
        /// Index into the skin list for the trailer stepping buttons. It starts at -1 so the first
        /// Next shows index 0.
        /// </summary>
        int trailer_LastSelectedSkinIndex_NotReliable = -1;

        private void OnEnable()
        {
            // OnDisable removes these same handlers, so only enabled snakes react to skin changes.
            SnakeEvents.LocalPlayerChangedSkin += OnUpdateSkinToPreventDuplicates;
            GroundSkinEvents.GroundSkinChanged += OnUpdateSkinToPreventDuplicates;
        }

        private void OnDisable()
        {
            SnakeEvents.LocalPlayerChangedSkin -= OnUpdateSkinToPreventDuplicates;
            GroundSkinEvents.GroundSkinChanged -= OnUpdateSkinToPreventDuplicates;
        }


        [EditorButton]
        void OnUpdateSkinToPreventDuplicates()
        {
            if (!localPlayerUniqueSkinEnabled)
                return;
            if (snakeRefsCore.IsAI())
            {
                ChangeSkinIfSameAsLocalPlayer();
            }
        }

        public void ChangeSkinIfSameAsLocalPlayer()
        {
            if (snakeRefsCore.IsAI())
            {
                SnakeSkinSO localPlayerSkin = ManagersRefs.instance.localPlayer.snakeSkinModule.selectedSkin;
                GroundSkin localPlayerGroundSkin = ManagersRefs.instance.groundSkinsModule.lastSelectedSkin;

                // The comparison needs both the local player's skin and the current ground skin;
                // if either is unset, nothing changes.
                if (localPlayerSkin == null)
                    return;
                if (localPlayerGroundSkin == null)
                    return;

                // A clash means the skins are the same asset, share a colour, or share a non-zero
                // ground-visibility colour with the current ground skin. A zero visibility value
                // never counts as a clash.
                if (selectedSkin == localPlayerSkin || selectedSkin.color == localPlayerSkin.color ||
                    (selectedSkin.colorToPreventGroundVisibility == localPlayerGroundSkin.colorToPreventVisibility && selectedSkin.colorToPreventGroundVisibility != 0))
                {
                    // Draws from the shared pool until it gets a skin that avoids all three kinds
                    // of clash.
                    var newSkin = ManagersRefs.instance.snakeSkinsListSO.GetRandomUniqueSkin_FromPlayer_FromGround(localPlayerSkin, localPlayerGroundSkin);
                    ApplySkin(newSkin);
                }
            }

        }

        [EditorButton]
        public void ApplySelectedShopSkin(bool onlyApplyIfChanged = true)
        {
            ShopSingleItem shopItem = ManagersRefs.instance.shopItems.GetSelectedItem();
            SnakeSkinSO shopSkin = shopItem.snakeIOSkinSO;
            // With the default of true, applying the shop skin that is already selected does
            // nothing. Pass false to force a rebuild.
            if (onlyApplyIfChanged && shopSkin == selectedSkin)
            {
                return;
            }
            ApplySkin(shopSkin);
        }

        [EditorButton]
        public void ApplySkinRandom()
        {
            // Draws from the shared no-repeat pool, so repeated calls go through every skin before
            // any repeats.
            selectedSkin = ManagersRefs.instance.snakeSkinsListSO.GetRandomUniqueSkin();
            ApplySkin(selectedSkin);
        }

        public void ApplySkin(SnakeSkinSO skin)
        {
            selectedSkin = skin;

            snakeRefsCore.snakeModule_MoveHeadOnly.ApplySkinParams(skin);

            var headPrefab = skin.headPrefab;
            var bodyPrefab = skin.bodyPrefab;
            var skinColor = skin.color;
            var headLocal = snakeRefsCore.snakeHeadModule;

            // The previous head skin object is deactivated, and a new one is spawned in its place.
            headLocal.skinTransform.gameObject.SetActive(false);

            // Position and rotation come from the old head skin and scale comes from the prefab.
            // The new head therefore sits where the old one did, at the prefab's own scale.
            Vector3 position_backup = headLocal.skinTransform.transform.localPosition;
            Quaternion rotation_backup = headLocal.skinTransform.localRotation;
            Vector3 scale_backup = headPrefab.transform.localScale;
            Transform parent_backup = headLocal.skinParent;
            GameObject newHead = headPrefab.Spawn(parent_backup);
            newHead.transform.localPosition = position_backup;
            newHead.transform.localRotation = rotation_backup;
            newHead.transform.localScale = scale_backup;

            headLocal.skinTransform = newHead.transform;

            // The material is read from the prefab rather than the spawned head. It stays null if
            // the prefab lacks its refs component or mesh renderer.
            headMaterial = null;
            var c = headPrefab.GetComponent<SnakeSkin_3DModelHeadRefs>();
            if (c == null || c.headMeshRenderer == null)
            {
                Debug.LogError("No 3D model head refs or no mesh renderer ref");
            }
            else
            {
                headMaterial = c.headMeshRenderer.sharedMaterial;
            }

            SnakeSkin_3DModelHeadRefs newSkin_3DModelHeadRefs = newHead.GetComponent<SnakeSkin_3DModelHeadRefs>();
            // snakeRefsCore keeps the refs component of the spawned head, not the prefab's.
            snakeRefsCore.snakeSkin_3DModelHeadRefs = newSkin_3DModelHeadRefs;


            snakeRefsCore.bodyPrefab = bodyPrefab;
            bodyPartMaterial = null;
            SnakeBodyPart snakeBodyPart = bodyPrefab.GetComponent<SnakeBodyPart>();
            if (snakeBodyPart != null)
            {
                if (snakeBodyPart.bodyMeshRenderer == null)
                {
                    Debug.LogError(" bodyMeshRenderer reference is not set on this body part, snake name =" + headPrefab.name);
                }
                else
                {
                    bodyPartMaterial = snakeBodyPart.bodyMeshRenderer.sharedMaterial;
                    var bodyMeshRendererTransform = snakeBodyPart.bodyMeshRenderer.transform;
                    snakeRefsCore.snakeEatingVFX.bodyStartScale = bodyMeshRendererTransform.localScale;
                }
            }

            // Keeps the length while replacing the parts, after bodyPrefab has been changed above.
            // For example, with a length of 10, nine parts are cut from index 1 and nine are added
            // back.
            int currentPlayerLength = snakeRefsCore.snakeSizeModule.GetSnakeLength() - 1;
            snakeRefsCore.snakeSizeModule.CutAllPartsFrom(1);
            for (int i = 0; i < currentPlayerLength; i++)
            {
                snakeRefsCore.snakeSizeModule.AddBodyPart();
            }

            snakeRefsCore.ioPlayerData.playerColor = skin.color;

            if (snakeRefsCore.playerType == PlayerType.LocalPlayer)
            {
                Color color = skin.color;
                // The background uses the same hue and saturation at half the brightness; for
                // example, a V of 0.8 becomes 0.4.
                Color.RGBToHSV(color, out float H, out float S, out float V);
                V *= 0.5f;
                Color colorBackground = Color.HSVToRGB(H, S, V);
                OneMethodGUILevelProgressBar.instance.progresBarImage.color = color;
                OneMethodGUILevelProgressBar.instance.progressBarImageBackground.color = colorBackground;
            }

            snakeRefsCore.snakeOutlineModule.TryAddOutline();

            // Only the local player raises this event, which makes subscribed AI snakes run
            // OnUpdateSkinToPreventDuplicates.
            if (snakeRefsCore.IsLocalPlayer())
            {
                SnakeEvents.LaunchLocalPlayerChangedSkin();
            }
        }

        [EditorButton]
        public void Trailer_NextSkin()
        {
            trailer_LastSelectedSkinIndex_NotReliable = trailer_LastSelectedSkinIndex_NotReliable + 1 ;
            Trailer_NextSkinHelper();
        }
        [EditorButton]
        public void Trailer_PreviousSkin()
        {
            trailer_LastSelectedSkinIndex_NotReliable = trailer_LastSelectedSkinIndex_NotReliable - 1;
            Trailer_NextSkinHelper();
        }

        /// <summary>
        /// Wraps the index in both directions. With 5 skins, stepping past 4 gives 0, and stepping
        /// below 0 gives 4.
        /// </summary>
        void Trailer_NextSkinHelper()
        {
            int count = ManagersRefs.instance.snakeSkinsListSO.list.Count;
            if (trailer_LastSelectedSkinIndex_NotReliable >= count)
                trailer_LastSelectedSkinIndex_NotReliable = 0;
            if(trailer_LastSelectedSkinIndex_NotReliable < 0)
                trailer_LastSelectedSkinIndex_NotReliable = count - 1;

            SnakeSkinSO skinSO = ManagersRefs.instance.snakeSkinsListSO.list[trailer_LastSelectedSkinIndex_NotReliable];
            ApplySkin(skinSO);
        }

        [EditorButton]
        public void TestApplyTestSkin()
        {
            ApplySkin(testSkin);
        }
    }
}
