/*
 * Shows or hides the achievement panel for a locked item in the arrows shop. It fills the panel's
 * description label and a progress slider, and raises a UnityEvent after each show or hide.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.shop.shopArrowsGUI
{
public class ShopArrowsAchievementModule : MonoBehaviour
{
    public ShopArrowsGUIRefs shopArrowsGUIRefs;

    [Header("Achievement description")]
    public GameObject achievementDescriptionGO;
    public Text achievementLabel;
    public Slider achievementSlider;
    public UnityEvent OnShowedAchievementGUI;
    public UnityEvent OnHidedAchievementGUI;

    public void ShowAchievement(ShopSingleItem shopSingleItem)
    {
        ShopItems _shopItems = shopArrowsGUIRefs.shopItemsContainer.shopItems;

        //update label
        string _labelText = ShopItemsLocalization.GetAchievementDescription(_shopItems, shopSingleItem);
        achievementLabel.text = _labelText;

        //update achievement slider
        AchievementType _achievementType = _shopItems.GetAchievementTypeByID(shopSingleItem.achievemntTypeUniqueSaveID);
        // An unknown achievement ID skips only the slider; the label and panel are still updated
        // and shown.
        if (_achievementType == null)
        {
            Debug.LogError("Achievement is null, shop item achievement unique save id is probably wrong, will not update shop item slider");
        }
        else
        {
            int achievementHighscore = _achievementType.savedData.achievementHighscore;
            int targetHighscore = shopSingleItem.achievementPointsToUnlock;

            // Progress is the saved highscore over the points needed, computed as floats: 30 of
            // 120 gives 0.25, where integer division would give 0.
            float _sliderValue = (float)achievementHighscore / (float)targetHighscore;

            achievementSlider.value = _sliderValue;
        }


        //activate Achievement label parent
        Assets.com.DalteNo.boxHit.vfx.VFXManager.instance.PunchScaleKeepVolume_Lock_SnakerIO(achievementDescriptionGO.transform);
        achievementDescriptionGO.SetActive(true);

        OnShowedAchievementGUI.Invoke();
    }

    public void HideAchievement()
    {
        achievementDescriptionGO.SetActive(false);
        OnHidedAchievementGUI.Invoke();
    }

    /// <summary>
    /// These setters write the label and slider directly, bypassing the lookups done in
    /// ShowAchievement.
    /// </summary>
    public void SetAchievementLabel(string _text)
    {
        achievementLabel.text = _text;
    }

    public void SetAchievementSlider(float sliderValue)
    {
        achievementSlider.value = sliderValue;
    }
}
}
