/*
 * Drives one energy pickup. Initialize registers it with the spawn manager's energy count,
 * SetEnergyLevel sizes it and sets its eat points, and disabling it unregisters it. OnEnable
 * clears the count flag, so a pooled object must be initialized after each enable to be counted.
 */
using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.energy
{
    public class EnergyModule : MonoBehaviour
    {
    /// <summary>
    /// Reassigned by OnEnable, so it points at the energy module enabled most recently.
    /// </summary>
    public static EnergyModule lastEnabled;

    [Header("Refs")]
        public IOEatableObject iOEatableObject;
    public EnergySkinModule energySkinModule;

    [Header("Auto set")]
    public bool affectsTotalCount;

    [Header("Params")]
    public int maxEnergyLevel = 5;
    public int energyLevel = 1;
    [Tooltip("Max Energy Level it to 1  (if it's 1, final scale will be 2)")]
    public float maxScaleAddition = 1f;

    private void OnEnable()
    {
        lastEnabled = this;
        // Clearing here stops a reused object from decrementing the count unless Initialize
        // counted it again.
        affectsTotalCount = false;
    }

    private void OnDisable()
    {
        if (EnergySpawnManager.instance != null && affectsTotalCount)
            {
                EnergySpawnManager.instance.EnergyCount--;
            }
        }

    public void Initialize(bool _affectsTotalCount)
    {
        affectsTotalCount = _affectsTotalCount;
        if ((_affectsTotalCount)&&(EnergySpawnManager.instance!=null))
            EnergySpawnManager.instance.EnergyCount++;
    }

    //1-5
    public void SetEnergyLevel(int targetLevel)
    {
        if (targetLevel > maxEnergyLevel)
        {
            targetLevel = maxEnergyLevel;
        }
        energyLevel = targetLevel;


            // With maxEnergyLevel 5 and maxScaleAddition 1, level 3 gives scale 1.6 and 15 points;
            // level 7 is first clamped to 5, giving scale 2 and 25 points.
            float newScale = 1f + (((float)targetLevel / (float)maxEnergyLevel) * maxScaleAddition);
            transform.localScale = new Vector3(newScale, newScale, newScale);
            iOEatableObject.points = targetLevel * 5;

    }

    [EditorButton]
    public int SetEnergyLevelRandom()
    {
        // Integer Random.Range excludes its upper bound, so this yields 1 to maxEnergyLevel
        // inclusive.
        int level = Random.Range(1, maxEnergyLevel + 1);
        SetEnergyLevel(level);

        return level;
    }

}
}
