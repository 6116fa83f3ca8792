/*
 * Describes one ground look: its render type, camera background color, water flag, and the color
 * or texture and tiling that GroundSkinsModule.ActivateSkin applies. It also holds the energy skin
 * group paired with that look. A missing energy group pauses the editor in Awake and is replaced
 * by the ManagersRefs default in Start.
 */
using Assets.com.DalteNo.snakeIO.enums;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.groundSkins
{
    public class GroundSkin : MonoBehaviour
    {
        [Header("Color to keep snakes visible")]
        public ColorsEnum colorToPreventVisibility;
        [Header("Energy")]
        public EnergySkinGroupSO energySkinGroupSO;
        public GroundTypesEnum groundType;
        public Color cameraColor3;

        [Header("Required for non game object type")]
        public GameObject groundReference;
        /// <summary>
        /// Receives _TopColor and/or mainTexture with tiling, depending on groundType.
        /// </summary>
        public Material materialReference;

        [Header("Colr type params")]
        public Color color;
        [Header("Texture type params")]
        public Texture texture;
        public Vector2 textureTiling;

        [Header("Common")]
        public bool waterEnabled = true;

        [Header("Colr with texture type params")]
        public string note = "Uses color & texture parameters";

        private void Awake()
        {
            if (energySkinGroupSO == null)
            {
                Debug.LogError("No energy group is selected, select an energy group - gameObject = " + gameObject.name);
                // Debug.Break pauses the editor player so the missing group gets noticed. Start,
                // which runs after Awake, then substitutes the default.
                Debug.Break();
            }
        }

        private void Start()
        {
            if (energySkinGroupSO == null)
            {
                Debug.LogError("No energy group is selected, will use default one - " + gameObject.name);
                energySkinGroupSO = ManagersRefs.instance.defaultEnergySkinGroup;
            }
        }
    }
}
