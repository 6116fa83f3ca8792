/*
 * Applies an energy skin asset to a pickup's mesh, material, transforms and glow plane.
 * ApplySkinGroup picks the skin for the module's current energy level through the energy skin
 * manager, so the level should be set before it runs.
 */
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.energy
{
    public class EnergySkinModule : MonoBehaviour
    {
    public EnergySkinSO selectedSkin;
    public EnergySkinGroupSO selectedSkinGroup;
    public EnergyModule energyModule;

    [Header("Refs")]
    public MeshFilter energyMeshFilter;
    public Renderer energyRenderer;
    public Transform meshTransform;
        [Tooltip(" local position auto reset by IOeatableObject resetFromPool()")]
        public Transform artParentTransform;


        [Header("Glow plane refs")]
    public Transform glowPlaneTransform;


    /// <summary>
    /// Skips work when the same skin asset is already applied; any other skin, including the first
    /// one, goes through ApplySkin.
    /// </summary>
    public void ApplySkinIfDifferent(EnergySkinSO skin)
    {
        if (selectedSkin == skin)
        {
            return;
        }
        else
        {
            ApplySkin(skin);
        }
    }

    public void ApplySkinGroup(EnergySkinGroupSO skinGroup)
    {
        selectedSkinGroup = skinGroup;
        // Needs ManagersRefs.instance and energyModule assigned, or this line throws.
        ApplySkin(ManagersRefs.instance.energySkinManager.GetEnergySkinFromGroup(skinGroup,energyModule.energyLevel));
    }

    [EditorButton]
    public void ApplySkin(EnergySkinSO skin)
    {
        selectedSkin = skin;
        // A null skin throws here, after selectedSkin has already been set to null.
        energyMeshFilter.mesh = selectedSkin.mesh;
        energyRenderer.material = selectedSkin.material;
        meshTransform.localPosition = selectedSkin.meshLocalPosition;
        meshTransform.localEulerAngles = selectedSkin.meshRotationEuler;
        meshTransform.localScale =selectedSkin.meshLocalScale;
        artParentTransform.localEulerAngles = selectedSkin.artParentRotationEuler;

        glowPlaneTransform.localScale = selectedSkin.glowPlaneScale;
        glowPlaneTransform.gameObject.SetActive(selectedSkin.glowPlaneActive);
    }

}
}
