// Scene 1's energy pellets: the small, medium and large prefabs that InstantiationManager spawns.
using Assets.com.cyborgAssets.packs.ioPack.constants;
using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.DalteNo.snakeIO.energy;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Run
{
    public sealed class EnergyPrefabs
    {
        public GameObject small;
        public GameObject medium;
        public GameObject large;
    }

    public static class Energy
    {
        public static EnergyPrefabs CreatePrefabs()
        {
            return new EnergyPrefabs
            {
                small = Prefab("EnergySmall"),
                medium = Prefab("EnergyMedium"),
                large = Prefab("EnergyLarge"),
            };
        }

        /// <summary>A pellet: EnergyModule, EnergySkinModule and IOEatableObject on a trigger tagged
        /// IOEatableObject on the energy layer, its art under it.</summary>
        static GameObject Prefab(string name)
        {
            var root = new GameObject(name);
            root.tag = IOTags.IOEatableObject;
            root.layer = Layers.Energy;
            var collider = root.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            collider.radius = 0.5f;

            Transform art = SnakeRig.Child(root.transform, "Art", Vector3.zero);
            Transform mesh = SnakeRig.Child(art, "Mesh", Vector3.zero);
            Transform glow = SnakeRig.Child(art, "Glow", Vector3.zero);
            glow.gameObject.AddComponent<MeshRenderer>();

            var eatable = root.AddComponent<IOEatableObject>();
            eatable.artTransform = art;
            eatable.parentToDeactivate = root.transform;
            eatable.recyclable = true;

            var skin = root.AddComponent<EnergySkinModule>();
            skin.energyMeshFilter = mesh.gameObject.AddComponent<MeshFilter>();
            skin.energyRenderer = mesh.gameObject.AddComponent<MeshRenderer>();
            skin.meshTransform = mesh;
            skin.artParentTransform = art;
            skin.glowPlaneTransform = glow;

            var module = root.AddComponent<EnergyModule>();
            module.iOEatableObject = eatable;
            eatable.points = module.energyLevel * 5;
            module.energySkinModule = skin;
            skin.energyModule = module;
            return Engine.MarkAsPrefab(root);
        }
    }
}
