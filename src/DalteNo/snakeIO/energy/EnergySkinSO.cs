/*
 * Asset describing one energy look: mesh, material, mesh and art parent transforms, and glow plane
 * scale and visibility, which defaults to active.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.energy
{
    public class EnergySkinSO : ScriptableObject
    {
        public Mesh mesh;
        public Material material;
        public Vector3 meshLocalPosition;
        public Vector3 meshLocalScale=Vector3.one;
        public Vector3 meshRotationEuler;
        public Vector3 artParentRotationEuler;


        [Header("Glow plane")]
        public bool glowPlaneActive=true;
        public Vector3 glowPlaneScale;
}
}
