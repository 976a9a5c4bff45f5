/*
 * Shows the currently equipped character, snowboard, hat and scarf as icons each time the object
 * is enabled, and releases their skins on disable. OnEnable asks the Shop singleton for each
 * current item and passes it to LoadIcon. LoadIcon resolves an HD and a normal skin type from the
 * item's picture group and name, loads the HD material, and points the icon at the HD skin. An
 * empty hat or scarf slot goes to LoadIconMissing with fixed placeholder group and name constants.
 * OnDisable undoes this for each assigned icon, so the next enable starts from skin None.
 */
using UnityEngine;

public class Preferences : MonoBehaviour
{        
    public GUI3DObject AvatarIcon;
    public GUI3DObject SnowboardIcon;
    public GUI3DObject HatIcon;
    public GUI3DObject ScarfIcon;	
	
    /// <summary>
    /// Placeholder skins for an empty scarf slot; the HD and normal group and name strings differ,
    /// so both pairs are passed separately, and the hat constants below follow the same pattern.
    /// </summary>
    private const string HDEmptyScarfSkinGroup = "ScarfsHDIcons";
    private const string EmptyScarfSkinGroup = "Scarfs";
    private const string EmptyScarfSkinName = "NoScarfs";
    private const string HDEmptyScarfSkinName = "NoScarf";	
	
    private const string HDEmptyHatSkinGroup = "HatsHDIcons";
    private const string EmptyHatSkinGroup = "Hats";
    private const string HDEmptyHatSkinName = "Nohats";
    private const string EmptyHatSkinName = "NoHats";
	
    void LoadIcon(ItemInfo gear, GUI3DObject icon)
    {
        if(gear != null && icon != null)
        {
            icon.ObjectSize = Vector2.zero;
            
            GUI3DSkinType hdSkinType = GUI3DGlobalParameters.Instance.GetSkinType(gear.HdPictureGroup, gear.HdPictureName);
            GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(gear.PictureGroup, gear.PictureName);
            // The normal skin type is passed alongside the HD one. Loading happens before
            // RefreshMaterial and RefreshUV, so the icon is refreshed against the material for
            // hdSkinType.
            GUI3DGlobalParameters.Instance.LoadHDMaterial(hdSkinType, skinType, false);
            
            icon.RefreshMaterial(hdSkinType);
            icon.RefreshUV();
        }
    }

    /// <summary>
    /// Same steps as LoadIcon, but it takes explicit group and name strings instead of an item;
    /// OnEnable uses it for a missing hat or scarf.
    /// </summary>
    void LoadIconMissing(GUI3DObject icon, string hdPicGroup, string hdPicName, string picGroup, string picName)
    {
        if(icon != null)
        {
            icon.ObjectSize = Vector2.zero;
            
            GUI3DSkinType hdSkinType = GUI3DGlobalParameters.Instance.GetSkinType(hdPicGroup, hdPicName);
            GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(picGroup, picName);
            GUI3DGlobalParameters.Instance.LoadHDMaterial(hdSkinType, skinType, false);
            
            icon.RefreshMaterial(hdSkinType);
            icon.RefreshUV();
        }
    }
    void OnEnable()
    {
        // A null character or snowboard makes LoadIcon return early, so that icon keeps whatever
        // skin it already had; only the hat and scarf get a placeholder.
        LoadIcon(MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter(), AvatarIcon);
        LoadIcon(MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentSnowboard(), SnowboardIcon);

        // GearInfo is passed where LoadIcon takes ItemInfo; a null hat takes the placeholder path
        // instead.
        GearInfo currHat = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentHat();
        if(currHat != null)
        {
            LoadIcon(currHat, HatIcon);
        }
        else
        {
            LoadIconMissing(HatIcon, HDEmptyHatSkinGroup, HDEmptyHatSkinName, EmptyHatSkinGroup, EmptyHatSkinName);
        }
		
        GearInfo currScarf = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentScarf();
        if(currScarf != null)
        {
            LoadIcon(currScarf, ScarfIcon);
        }
        else
        {
            LoadIconMissing(ScarfIcon, HDEmptyScarfSkinGroup, HDEmptyScarfSkinName, EmptyScarfSkinGroup, EmptyScarfSkinName);
        }
    }
    /// <summary>
    /// Releases the icons in reverse order of loading: for each assigned icon, a volatile skin's
    /// texture is cleared, then the icon's skin is set to None.
    /// </summary>
    void OnDisable()
    {
        if(ScarfIcon != null)
        {
            GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(ScarfIcon.Skin);
            // Skins that are not volatile keep their textures; only the icon's reference to them
            // is dropped.
            if(skin != null && skin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(skin);
            }
            ScarfIcon.Skin = GUI3DSkinType.None;
        }
        if(HatIcon != null)
        {
            GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(HatIcon.Skin);
            if(skin != null && skin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(skin);
            }
            HatIcon.Skin = GUI3DSkinType.None;
        }
        if(SnowboardIcon != null)
        {
            GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(SnowboardIcon.Skin);
            if(skin != null && skin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(skin);
            }
            SnowboardIcon.Skin = GUI3DSkinType.None;
        }
        if(AvatarIcon != null)
        {
            GUI3DSkin skin = GUI3DGlobalParameters.Instance.GetSkin(AvatarIcon.Skin);
            if(skin != null && skin.IsVolatile)
            {
                GUI3DGlobalParameters.Instance.ClearVolatileTexture(skin);
            }
            AvatarIcon.Skin = GUI3DSkinType.None;
        }
    } 
}
