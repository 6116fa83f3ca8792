// What the 3D view of scene 1 shows, in two lines under the canvases: the camera (and the menu anchor it
// rests at), its background colour, the ground, the water and the energy skin; the snakes' skins.
using System.Linq;
using System.Text;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;

namespace Game.Run
{
    public static class WorldPrint
    {
        public static string Describe()
        {
            ManagersRefs r = ManagersRefs.instance;
            Camera cam = Camera.main;
            if (r == null || cam == null) return "";
            var sb = new StringBuilder("(world) camera ").Append(cam.name);
            MenuSnakeManager menu = r.menuSnakeManager;
            foreach (Transform point in new[] { menu.menuCameraPoint, menu.shopCameraPoint })
            {
                if (cam.gameObject == menu.menuCamera && Vector3.Distance(cam.transform.position, point.position) < 0.01f) sb.Append(" at ").Append(point.name);
            }
            sb.Append(", background ").Append(cam.backgroundColor.ToString("0.##"));
            GroundSkin ground = r.groundSkinsModule.lastSelectedSkin;
            if (ground != null)
            {
                sb.Append(", ground ").Append(ground.name);
                if (ground.groundType != GroundTypesEnum.GameObject)
                    sb.Append(" (").Append(ground.groundReference.name).Append(" ").Append(ground.groundType).Append(")");
            }
            sb.Append(", water ").Append(r.groundSkinsModule.waterParent.activeSelf ? "on" : "off");
            EnergySkinModule energy = r.instantiationManager.energyParent.GetComponentsInChildren<EnergySkinModule>().FirstOrDefault();
            if (energy != null && energy.selectedSkin != null) sb.Append(", energy ").Append(energy.selectedSkin.name);
            sb.Append("\n(snakes)");
            if (menu.menuSnake.activeInHierarchy)
            {
                sb.Append(" menu ").Append(SkinName(menu.snakeRefsCore));
                if (menu.snakeRefsCore.snakeSkin_3DModelHeadRefs.headMeshRenderer.sharedMaterial == menu.menuSnakeBlackBodyModule.blackMaterial) sb.Append(" (black)");
                sb.Append(",");
            }
            sb.Append(" player ").Append(SkinName(r.localPlayer)).Append(", AI");
            foreach (SnakeRefsCore snake in r.snakesList.Where(s => s != null && s.IsAI())) sb.Append(" ").Append(SkinName(snake));
            return sb.Append("\n").ToString();
        }

        static string SkinName(SnakeRefsCore snake)
        {
            return snake.snakeSkinModule.selectedSkin == null ? "-" : snake.snakeSkinModule.selectedSkin.name;
        }
    }
}
