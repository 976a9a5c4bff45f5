/*
 * Fills a reward panel with a description text and one visual: a currency object, a consumable
 * mesh, a flat item icon, or a 3D preview of a gear item loaded from Resources. Mob rewards enter
 * through the ShowMobReward overloads, which map the mob reward enum to RewardsManager.RewardType
 * and parse the string item id. RewardsManager rewards enter through ShowReward directly. Each
 * ShowReward call first hides every visual and destroys any earlier preview through OnDisable,
 * then shows only what the reward type selects. The instantiated preview is the only state this
 * component keeps between calls.
 */
using System;
using UnityEngine;

public class RewardGUI : MonoBehaviour 
{    
    public GUI3DText RewardDescription;
    public GameObject RewardBucks;
    public GameObject RewardSkullies;
    public GameObject ShieldMesh;   
    public GameObject CloverMesh;
    public GameObject SafetySpringMesh;
    public GameObject ResurrectMesh;
	public GameObject ScarfMesh;	
    public GameObject EarlyStartMesh;    
	
    public GameObject ModelContainer;
    public GUI3DObject ItemIcon;
    
    /// <summary>
    /// The gear preview created for a ShopItem reward; it stays null when no preview is shown.
    /// </summary>
    GameObject model;

	/// <summary>
	/// The gear preview is instantiated by this component and owned by it. Destroying it here, and
	/// before each reward is shown, stops an old model from showing beside the next reward. Its
	/// renderers' material copies go with it.
	/// </summary>
	public void OnDisable()
	{
		if(model) {
			foreach(Renderer renderer in model.GetComponentsInChildren<Renderer>())
				Destroy(renderer.sharedMaterial);
			Destroy(model);
			// Cleared so a later call does not try to destroy the model again; ShowReward also
			// calls this method as its reset step.
			model = null;
		}
	}

    public void ShowMobReward(FredMobData mobData)
    {
		// Both overloads forward the three reward fields unchanged; a null argument throws before
		// any panel state changes.
		ShowMobReward(mobData.RewardType, mobData.RewardItemId, mobData.RewardItemCount);
    }

	public void ShowMobReward(FredMobRewardData mobRewardData)
	{
		ShowMobReward(mobRewardData.RewardType, mobRewardData.RewardItemId, mobRewardData.RewardItemCount);
	}

	public void ShowMobReward(FredMobRewardType mobRewardType, string mobRewardItemId, int mobRewardItemCount)
	{		
		// Mob reward types without a case here stay None, and the method then returns without
		// touching the panel, so the previously shown reward stays visible.
		RewardsManager.RewardType rewardType = RewardsManager.RewardType.None;
		
		switch(mobRewardType)
		{
		case FredMobRewardType.BUCKS:
			rewardType = RewardsManager.RewardType.Bucks;
			break;
		case FredMobRewardType.SKULLIES:
			rewardType = RewardsManager.RewardType.Skullies;
			break;
		case FredMobRewardType.SHOP_ITEM:
			rewardType = RewardsManager.RewardType.ShopItem;
			break;
		case FredMobRewardType.SHIELD:
			rewardType = RewardsManager.RewardType.Shield;
			break;
		case FredMobRewardType.SAFETY_SPRING:
			rewardType = RewardsManager.RewardType.SafetySpring;
			break;
		case FredMobRewardType.CLOVER:
			rewardType = RewardsManager.RewardType.Clover;
			break;
		case FredMobRewardType.SCARF:
			rewardType = RewardsManager.RewardType.Scarf;
			break; 
        case FredMobRewardType.EARLY_START:
			rewardType = RewardsManager.RewardType.EarlyStart;
			break;
		}
		
		
		if(rewardType != RewardsManager.RewardType.None)
        {
			int mobRewardItemIdInt;
			// A non-numeric id becomes 0, so "12" gives 12 and "abc" gives 0. Only the ShopItem
			// and Scarf paths read the id.
			if(!Int32.TryParse(mobRewardItemId, out mobRewardItemIdInt)) {
				mobRewardItemIdInt = 0;
			}
            ShowReward(rewardType, mobRewardItemIdInt , mobRewardItemCount);			
        }
    }

	public void ShowReward(RewardsManager.Reward reward)
	{
		ShowReward(reward.Type, reward.ItemId, reward.Count);
	}
	
    public void ShowReward(RewardsManager.RewardType rewardType, int rewardItemId, int rewardItemCount)
    {        
        // Every visual is hidden and the old preview destroyed, so at most one visual is shown
        // after the switch. These fields are used here without null checks, so each one must be
        // assigned.
        RewardBucks.SetActive(false);
        RewardSkullies.SetActive(false);        
        ShieldMesh.SetActive(false);
        EarlyStartMesh.SetActive(false);        
        ResurrectMesh.SetActive(false);
        SafetySpringMesh.SetActive(false);
        CloverMesh.SetActive(false);
		ScarfMesh.SetActive(false);
	    ItemIcon.SetVisible(false);
		OnDisable();
		
        switch(rewardType)
        {
            case RewardsManager.RewardType.ShopItem:                
			{     
				// The id is looked up in the shop. A GearInfo item is shown as a 3D model and any
				// other item as a flat icon. An unknown id shows nothing and gets an empty
				// description.
				ItemInfo Item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(rewardItemId);
				
				if(Item != null) {										
					
					// got valid item
					if(Item is GearInfo) {
						GearInfo gearInfo = (GearInfo)Item;
						// The resource path is Character/<Tag>/<prefab name after UnskinString>,
						// except that the AirMount tag uses the Bird folder. For example, a Hat
						// whose unskinned prefab name is Cap loads Character/Hat/Cap.
						string prefabDir = "Character/";
						string prefabName = AccessoryManager.UnskinString(gearInfo.Prefab);
						if(gearInfo.Tag == "AirMount"){
							prefabDir += "Bird/";
						}else{
							prefabDir += gearInfo.Tag + "/";
						}

						// If the prefab does not load, model stays null and only the description
						// is shown.
						GameObject resourcesPrefab = Resources.Load(prefabDir + prefabName) as GameObject;
						if(resourcesPrefab != null) {
							
							model = Instantiate(resourcesPrefab);
							if(model != null) {

								// remove MonoBehaviours now
							    MonoBehaviour[] resourcesScripts = model.GetComponents<MonoBehaviour>();
								// Scripts are destroyed on the root and, with includeInactive
								// true, on every descendant, so none of the prefab's scripts stay
								// on the preview; Destroy takes effect at the end of the frame.
								foreach(MonoBehaviour script in resourcesScripts) {
									Destroy(script);
								}								
							    resourcesScripts = model.GetComponentsInChildren<MonoBehaviour>(true);
								foreach(MonoBehaviour script in resourcesScripts) {
									Destroy(script);
								}								
								
								// The layer is set on the root here and copied to each renderer's
								// GameObject below, so every rendered part of the preview uses
								// GUISpecial.
								model.layer = LayerMask.NameToLayer("GUISpecial");
								
								// reskin
								string textureName = AccessoryManager.GetTexturePathFromItemInfo(gearInfo);
								// If the texture path does not load, the prefab keeps its own
								// texture.
								Texture2D texture = Resources.Load(textureName) as Texture2D;								
								if(texture != null) {
									CharBuilder.RecursiveReskin(model.transform, texture, false);
								}
								
								Renderer[] renderList = model.GetComponentsInChildren<Renderer>();
								if(renderList != null)
								{
									foreach(Renderer renderer in renderList)
									{
										renderer.gameObject.layer = model.layer;
	                                    // The tint is set on the per-renderer material copies,
	                                    // which OnDisable destroys along with the model.
	                                    renderer.material.SetColor("_TintColor", Color.white);
									}
								}
								
								// The model is parented first and its local values reset, so it
								// sits at the container's origin with unit scale before the
								// per-tag adjustments.
								model.transform.parent = ModelContainer.transform;
								model.transform.localScale = Vector3.one;
								model.transform.localPosition = Vector3.zero;
								model.transform.localRotation = Quaternion.identity;
								
								// adjust mesh relative position
								switch(gearInfo.Tag)
								{
									case "Jetpack":
									model.transform.localRotation = Quaternion.Euler(270f, 0f, 0f);
									break;
									case "Snowmobile":
									model.transform.localScale = Vector3.one * 0.5f;
									model.transform.localPosition = new Vector3(0f, -0.2f, 0f);
									break;
									case "Snowboard":
									model.transform.localScale = Vector3.one * 0.8f;
									model.transform.localPosition = new Vector3(-0.1f, 0.38f, -0.4f);
									model.transform.localRotation = Quaternion.Euler(25f, 0f, 40f);
									break;
									case "Hat":
									model.transform.localScale = Vector3.one * 0.9f;
									model.transform.localPosition = new Vector3(0f, 0.5f, 0f);
									break;
								}
							}
						}
					} else {
						// Non-gear items reuse ItemIcon with the item's picture skin; no HD
						// material is loaded on this path.
						GUI3DSkinType guiSkin = GUI3DGlobalParameters.Instance.GetSkinType(Item.PictureGroup, Item.PictureName);
						ItemIcon.ObjectSize = Vector2.zero;
						ItemIcon.RefreshMaterial(guiSkin);
						ItemIcon.SetVisible(true);
					}
				}					
				// The description falls back to empty when the id did not resolve to an item.
				RewardDescription.Text = Item != null ? Item.Name : string.Empty;
            }
			break;
            case RewardsManager.RewardType.Shield:
                if(ShieldMesh != null)                
                    ShieldMesh.SetActive(true);                                                    
                
                // Count rewards put the count into a fixed phrase, so a count of 3 gives "3
                // Shields!".
                RewardDescription.Text = string.Format("{0} Shields!", rewardItemCount);
                break;            
			case RewardsManager.RewardType.EarlyStart:
                if(ShieldMesh != null)                
                    EarlyStartMesh.SetActive(true);
                
                RewardDescription.Text = string.Format("{0} Early Starts!", rewardItemCount);
                break;            
            case RewardsManager.RewardType.NOT_USED_Resurrect:
                if(ResurrectMesh != null)                
                    ResurrectMesh.SetActive(true);                                                    
                
                RewardDescription.Text = string.Format("{0} Resurrects!", rewardItemCount);
                break;
			case RewardsManager.RewardType.SafetySpring:
				if(SafetySpringMesh != null)                
	                SafetySpringMesh.SetActive(true);                                                    
	                
	            RewardDescription.Text = string.Format("{0} Safety Springs!", rewardItemCount);
	            break;			
			case RewardsManager.RewardType.Clover:
				if(CloverMesh != null)                
	                CloverMesh.SetActive(true);                                                    
	                
	            RewardDescription.Text = string.Format("{0} Clovers!", rewardItemCount);
	            break;
			case RewardsManager.RewardType.Scarf:
				{						
                    if(ScarfMesh != null) {
	                    ScarfMesh.SetActive(true);
						// Scarf rewards reuse the scene's ScarfMesh instead of instantiating a
						// prefab. The item's prefab name selects the skin texture and its name
						// becomes the description. With no ScarfMesh assigned, the description
						// keeps its previous text.
						ItemInfo scarf = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(rewardItemId);
						string scarfPrefab = ((GearInfo)scarf).Prefab;
						
						// A null texture leaves the mesh with its current skin.
						Texture scarfSkin = MonoBehaviorSingleton<AccessoryManager>.Instance.GetAccessoryPrefabSkinTexture(scarfPrefab);
						if(scarfSkin)
							CharBuilder.RecursiveReskin(ScarfMesh.transform, scarfSkin, false);
						
						Renderer[] renderers = ScarfMesh.GetComponentsInChildren<Renderer>();
						foreach(Renderer renderer in renderers) {        
			                // Renderer.material copies the material once and then reuses that copy.
			                renderer.material.SetColor("_TintColor", Color.white);
			            }						                                                
						RewardDescription.Text = scarf.Name;
                    }
	            }
	            break;
            case RewardsManager.RewardType.Skullies:
                RewardSkullies.SetActive(true);
                RewardDescription.Text = string.Format("{0} Skullies!", rewardItemCount);
                break;

            case RewardsManager.RewardType.Bucks:
                RewardBucks.SetActive(true);
                // Bucks rewards are labelled Gems in the text.
                RewardDescription.Text = string.Format("{0} Gems!", rewardItemCount);
                break;

            default:
                // None and any type without a case end with a blank description and no visual.
                RewardDescription.Text = string.Empty;
                break;
        }
    }
}
