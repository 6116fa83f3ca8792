// What the screen shows of the 3D arena, in words: the energy pellets on the playfield, the player's snake (and
// where its head is) and the camera's distance from its head.
using System.Globalization;
using System.Text;
using Assets.com.cyborgAssets.camera;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;

namespace Game.Run
{
    public static class ArenaPrint
    {
        public static void Describe(StringBuilder sb)
        {
            ManagersRefs r = ManagersRefs.instance;
            if (r == null || r.localPlayer == null) return;
            CultureInfo c = CultureInfo.InvariantCulture;
            Transform parent = r.instantiationManager.energyParent;
            Vector3 centre = r.playfieldCenter.position;
            float radius = (r.playfieldTopRight.position.x - r.playfieldBottomLeft.position.x) * 0.5f;
            EnergySkinGroupSO group = r.groundSkinsModule.lastSelectedSkin != null ? r.groundSkinsModule.lastSelectedSkin.energySkinGroupSO : null;
            int inside = 0, skinned = 0;
            for (int i = 0; i < parent.childCount; i++)
            {
                EnergyModule e = parent.GetChild(i).GetComponent<EnergyModule>();
                if (e == null || !e.gameObject.activeInHierarchy) continue;
                Vector3 d = e.transform.position - centre;
                if (new Vector2(d.x, d.z).magnitude <= radius) inside++;
                if (group != null && e.energySkinModule.selectedSkin == r.energySkinManager.GetEnergySkinFromGroup(group, e.energyLevel)) skinned++;
            }
            sb.Append("[Arena]\n  Energy: ").Append(inside).Append(" pellets in the playfield, ").Append(skinned)
                .Append(" skinned from ").Append(group != null ? group.name : "no group").Append("\n");
            SnakeRefsCore p = r.localPlayer;
            sb.Append("  ").Append(p.gameObject.name).Append(": ").Append(p.snakeModule.bodyParts.Count).Append(" parts, scale ")
                .Append(p.snakeModule.bodyParts.Count > 0 ? p.snakeSizeModule.GetSnakeScale().ToString("0.##", c) : "-")
                .Append(", speed ").Append(p.snakeModule.Speed.ToString("0.##", c)).Append(", ").Append(p.ioPlayerData.GetPoints()).Append(" points");
            if (p.snakeModule.bodyParts.Count > 0)
            {
                Vector3 head = p.snakeModule.GetHead().position;
                sb.Append(", head at (").Append(head.x.ToString("0.#", c)).Append(", ").Append(head.z.ToString("0.#", c)).Append(")");
            }
            sb.Append("\n");
            if (CameraFollowCyborg.instance != null)
                sb.Append("  Camera: ").Append(Vector3.Distance(CameraFollowCyborg.instance.transform.position, p.snakeModule.GetHead().position).ToString("0.##", c)).Append(" from the head\n");
        }
    }
}
