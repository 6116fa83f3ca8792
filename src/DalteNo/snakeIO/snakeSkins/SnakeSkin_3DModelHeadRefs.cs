/*
 * Sits on a head skin prefab and exposes its mesh renderer, so SnakeSkinModule can read the head
 * material.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snakeSkins
{
    public class SnakeSkin_3DModelHeadRefs : MonoBehaviour
    {
        public MeshRenderer headMeshRenderer;
    }
}
