using UnityEngine;

/// <summary>
/// Gear models and their skins: a skinned variant ("Fred_skin1") shares its base prefab's model
/// ("Fred") and has its own texture under Character/Skins in Resources.
/// </summary>
public class AccessoryManager : MonoBehaviorSingleton<AccessoryManager>
{
	public static string UnskinString(string prefabName)
	{
		var skin = prefabName.IndexOf("_skin");
		return skin < 0 ? prefabName : prefabName.Substring(0, skin);
	}

	public static string GetTexturePathFromItemInfo(GearInfo gear)
	{
		return GetTexturePath(gear.Prefab);
	}

	private static string GetTexturePath(string prefabName)
	{
		return "Character/Skins/" + prefabName;
	}

	/// <summary>Null for a prefab shown with its own texture.</summary>
	public Texture GetAccessoryPrefabSkinTexture(string prefabName)
	{
		return Resources.Load<Texture>(GetTexturePath(prefabName));
	}
}
