/*
 * Editor button that writes the chosen color into the assigned material's "_Color" property.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.fun
{
    public class MaterialColor : MonoBehaviour
    {
        public Color color;
        public Material material;

        [EditorButton]
        public void SetMaterialColor()
        {
            material.SetColor("_Color", color);
        }
    }
}
