// What the screen shows of the 3D view besides the arena, in words: the camera (and the menu point it rests at)
// and its background, the ground and the water, the snakes' skins and the snake that wears the crown.
using System.Linq;
using System.Text;
using Assets.com.cyborgAssets.ioGames.crown;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;

namespace Game.Run
{
    public static class WorldPrint
    {
        public static void Describe(StringBuilder sb)
        {
            ManagersRefs r = ManagersRefs.instance;
            Camera cam = Camera.main;
            // If any of these is missing, nothing is appended, so the View section is left out
            // entirely.
            if (r == null || r.localPlayer == null || cam == null) return;
            sb.Append("[View]\n  Camera: ").Append(cam.name);
            MenuSnakeManager menu = r.menuSnakeManager;
            foreach (Transform point in new[] { menu.menuCameraPoint, menu.shopCameraPoint })
            {
                // The point's name is added only when the main camera is the menu camera itself
                // and lies within 0.01 units of that point.
                if (cam.gameObject == menu.menuCamera && Vector3.Distance(cam.transform.position, point.position) < 0.01f) sb.Append(" at ").Append(point.name);
            }
            // The colour is printed with up to two decimals per channel, so a channel of 0.333
            // prints as 0.33.
            sb.Append(", background ").Append(cam.backgroundColor.ToString("0.##")).Append("\n");
            GroundSkin ground = r.groundSkinsModule.lastSelectedSkin;
            // Until a ground skin has been selected, the ground line is left out.
            if (ground != null)
            {
                sb.Append("  Ground: ").Append(ground.name);
                // A GameObject ground has no shared reference to name, so only the other types add
                // it.
                if (ground.groundType != GroundTypesEnum.GameObject) sb.Append(" (").Append(ground.groundReference.name).Append(" ").Append(ground.groundType).Append(")");
                sb.Append(", water ").Append(r.groundSkinsModule.waterParent.activeSelf ? "on" : "off").Append("\n");
            }
            sb.Append("  Skins:");
            // The menu skin appears only while the menu snake is active in the hierarchy. It is
            // marked black when the head's shared material is the black body material.
            if (menu.menuSnake.activeInHierarchy)
            {
                sb.Append(" menu ").Append(SkinName(menu.snakeRefsCore));
                if (menu.snakeRefsCore.snakeSkin_3DModelHeadRefs.headMeshRenderer.sharedMaterial == menu.menuSnakeBlackBodyModule.blackMaterial) sb.Append(" (black)");
                sb.Append(",");
            }
            sb.Append(" player ").Append(SkinName(r.localPlayer)).Append(", AI");
            // Null entries and snakes that are not AI are skipped, and AI skins follow the order
            // of snakesList. With no AI snakes, the line ends at "AI".
            foreach (SnakeRefsCore snake in r.snakesList.Where(s => s != null && s.IsAI())) sb.Append(" ").Append(SkinName(snake));
            sb.Append("\n");
            CrownModuleCyborg crown = CrownModuleCyborg.lastActiveInstance;
            // The crown line appears only while the last active crown object is active in the
            // hierarchy.
            if (crown != null && crown.gameObject.activeInHierarchy)
                sb.Append("  Crown: ").Append(crown.gameObject.GetComponentInParent<SnakeRefsCore>().ioPlayerData.playerName).Append("\n");
        }

        static string SkinName(SnakeRefsCore snake)
        {
            // A snake without a selected skin prints as "-".
            return snake.snakeSkinModule.selectedSkin == null ? "-" : snake.snakeSkinModule.selectedSkin.name;
        }
    }
}
