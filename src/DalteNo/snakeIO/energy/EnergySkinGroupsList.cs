/*
 * Asset holding an ordered list of energy skin groups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.energy
{
    public class EnergySkinGroupsList : ScriptableObject
    {
    public List<EnergySkinGroupSO> list;
    }
}
