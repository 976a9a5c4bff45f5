/*
 * Fills a GUI3DPopup with the name and tag description of the mission passed as its first
 * parameter. When a popup for a shop mission is closed with Yes during gameplay, it runs the
 * GoShop transition and then opens the matching shop tab. OnClose picks the tab and item id and
 * stores them in fields, and OnShopTransitionEndSwitchToShopTab reads them back once the
 * transition reports its result, so the two calls must happen in that order.
 */
using UnityEngine;
using GUI3D;

public class MissionTagPopup : MonoBehaviour {

    GUI3DPopup popup;
    Mission mission;

    ShopGUI.ShopTab shopTab;
    int shopItemId;
    
    void OnEnable() {
        if(popup == null)
            popup = GetComponent<GUI3DPopup>();

        // When the first parameter is not a Mission, mission becomes null and OnClose later takes
        // no action.
        if(popup != null && popup.Params != null && popup.Params.Length >= 1) {
            mission = popup.Params[0] as Mission;

            if(mission != null) {
                if(popup.Title != null) {
                    popup.Title.Text = mission.ReplaceWildcardsInName(mission.GetName());
                }

                if(popup.TextField != null && mission.HasTag()) {
                    popup.TextField.Text = mission.GetTagDescription();
                }
            }

            popup.CloseEvent += OnClose;
        }
    }

    void OnDisable() {
        if(popup == null)
            popup = GetComponent<GUI3DPopup>();

        // Removing the handler pairs with the += in OnEnable, so reopening the popup does not
        // attach OnClose a second time.
        popup.CloseEvent -= OnClose;
    }

    void OnClose(GUI3DPopupManager.PopupResult result) {
        // Only a Yes answer on a MissionShop, while the current scene is in-game, leads to the
        // shop.
        if(result == GUI3DPopupManager.PopupResult.Yes && mission is MissionShop && SceneUtils.IsCurrentSceneInGame()) {

            /// GO TO SHOP

            MissionShop missionShop = (MissionShop)mission;

            shopTab = ShopGUI.ShopTab.None;
            shopItemId = -1;

            switch(missionShop.missionType)
            {
                case MissionShopType.Buy: 
                    // The id is compared as text, so the mission's shopItemId must be exactly
                    // "109"; this case also preselects that item in the Upgrades tab.
                    if(missionShop.shopItemId == 109.ToString()) {
                        shopTab = ShopGUI.ShopTab.Upgrades;
                        shopItemId = 109;
                    }
                    else if(missionShop.shopItemType == "Upgrade") {
                        shopTab = ShopGUI.ShopTab.Upgrades;       
                    }
                    else {
                        shopTab = ShopGUI.ShopTab.Characters;    
                    }
                    break;
                case MissionShopType.SpendCash: 
                    shopTab = ShopGUI.ShopTab.Characters;      
                    break;
                case MissionShopType.MaxOutUpgrade: 
                    shopTab = ShopGUI.ShopTab.Upgrades;
                    break;
            }       
            
            // A mission type with no case here leaves the tab at None, and no transition runs.
            if(shopTab != ShopGUI.ShopTab.None) {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoShop", OnShopTransitionEndSwitchToShopTab);
            }
        }
    }

    /// <summary>
    /// res is the transition's outcome; the tab is shown only when it succeeded and the ShopGUI
    /// singleton exists.
    /// </summary>
    private void OnShopTransitionEndSwitchToShopTab(bool res)
    {
        if(res && MonoBehaviorSingletonGUI3D<ShopGUI>.Instance) {
            MonoBehaviorSingletonGUI3D<ShopGUI>.Instance.ShowTab(shopTab, shopItemId);
        }
    }
}
