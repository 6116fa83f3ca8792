/*
 * Asset grouping three energy skins, one each for small, medium and large energy.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.energy
{
    public class EnergySkinGroupSO : ScriptableObject
    {
    public EnergySkinSO smallEnergy;
    public EnergySkinSO mediumEnergy;
    public EnergySkinSO largeEnergy;
}
}
