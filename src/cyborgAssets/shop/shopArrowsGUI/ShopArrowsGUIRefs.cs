/*
 * Holds the shared inspector references that the arrows manager and achievement module read their
 * shop data, panel and notification button from.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using UnityEngine;

namespace Assets.com.cyborgAssets.shop.shopArrowsGUI
{
public class ShopArrowsGUIRefs : MonoBehaviour
{
    public ShopItemsContainer shopItemsContainer;
    public ShopArrowsAchievementModule shopArrowsAchievementModule;
    public OneMethodGUIButtonNotification shopButtonNotification;
}
}
