// What the screen shows: each active canvas (and the arena, ArenaPrint), in hierarchy order, with its active texts, slider values,
// fill amounts, input fields, active buttons and the off-screen indicator's target and screen point, one line an item.
using System;
using System.Globalization;
using System.Text;
using Assets.com.cyborg3dParty.offscreenIndicator;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Run
{
    public static class ScreenPrint
    {
        public static void Print()
        {
            // Writes the text without adding a newline of its own, so each line comes from the
            // ones Describe builds.
            Console.Write(Describe());
        }

        public static string Describe()
        {
            var sb = new StringBuilder();
            // FindObjectsOfType skips inactive objects, and the walk starts only at roots, so each
            // object in the hierarchy is visited once, through its root.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                if (go.transform.parent == null) Walk(go, false, sb);
            }
            // The canvas lines come first, then the arena section, then the 3D view section.
            ArenaPrint.Describe(sb);
            WorldPrint.Describe(sb);
            return sb.ToString();
        }

        /// <summary>
        /// Once an enabled canvas is found, inCanvas stays true for its whole subtree. A disabled
        /// canvas returns before its children, so it hides everything below it, including nested
        /// canvases. Objects outside any canvas are walked but not described, so a canvas deeper in
        /// the world still gets printed.
        /// </summary>
        static void Walk(GameObject go, bool inCanvas, StringBuilder sb)
        {
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null)
            {
                if (!canvas.enabled) return;
                sb.Append("[").Append(go.name).Append("]\n");
                inCanvas = true;
            }
            if (inCanvas) Describe(go, sb);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                // An inactive child is skipped along with all of its descendants.
                if (child.activeSelf) Walk(child, inCanvas, sb);
            }
        }

        static void Describe(GameObject go, StringBuilder sb)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            foreach (Component comp in go.GetComponents<Component>())
            {
                // Disabled behaviours are skipped. Components that are not behaviours fall through
                // to the type checks, which none of them match.
                if (comp is Behaviour b && !b.enabled) continue;
                // The else-if chain gives at most one line per component, but an object with
                // several components can give several lines. Text newlines become " / ", so "A\nB"
                // prints as "A / B".
                if (comp is Text text && text.text != "") sb.Append("  ").Append(go.name).Append(": \"").Append(text.text.Replace("\n", " / ")).Append("\"\n");
                else if (comp is Slider slider) sb.Append("  ").Append(go.name).Append(" = ").Append(slider.value.ToString("0.###", c)).Append("\n");
                else if (comp is Image image && (image.type == Image.Type.Filled || image.fillAmount < 1f)) sb.Append("  ").Append(go.name).Append(" fill ").Append(image.fillAmount.ToString("0.###", c)).Append("\n");
                else if (comp is Button button && button.interactable) sb.Append("  [").Append(go.name).Append("]\n");
                else if (comp is InputField field) sb.Append("  ").Append(go.name).Append(" <").Append(field.text).Append(">\n");
                else if (comp is OffScreenIndicatorCyborg ind && ind.indicator.activeSelf && ind.target != null)
                {
                    // The indicator's position is rounded to whole numbers, so x = 412.6 prints as
                    // 413.
                    Vector3 at = ind.indicator.transform.position;
                    sb.Append("  ").Append(ind.indicator.name).Append(": ").Append(ind.target.gameObject.GetComponentInParent<SnakeRefsCore>().ioPlayerData.playerName)
                        .Append(" at (").Append(at.x.ToString("0", c)).Append(", ").Append(at.y.ToString("0", c)).Append(")\n");
                }
            }
        }
    }
}
