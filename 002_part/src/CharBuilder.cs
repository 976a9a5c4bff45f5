using UnityEngine;

/// <summary>
/// Builds the rider from the equipped gear's prefabs (Character/&lt;Tag&gt;/&lt;model&gt; under
/// Resources, reskinned for a skinned variant): the body with its head, the snowboard and the
/// hat and scarf. Its materials take the main menu's shader for the quality chosen.
/// </summary>
public class CharBuilder : MonoBehaviorSingleton<CharBuilder>
{
	/// <summary>Shows the default rider, Fred, whatever is equipped.</summary>
	public static bool SHOW_ONLY_FRED;

	private Shader shader;

	/// <summary>
	/// The shader is picked on the first build and again when reloadShader is set.
	/// </summary>
	public PlayerDummy BuildMainMenuPlayer(bool withAccessories, bool reloadShader)
	{
		var shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		var player = new GameObject("PlayerDummy").AddComponent<PlayerDummy>();
		player.body = Build("Character", SHOW_ONLY_FRED ? "Fred" : ((GearInfo)shop.GetCurrentCharacter()).Prefab, player.transform);
		player.head = player.body.transform.Find("Head").gameObject;
		player.snowboard = Build("Snowboard", ((GearInfo)shop.GetCurrentSnowboard()).Prefab, player.body.transform);
		if (withAccessories && !SHOW_ONLY_FRED)
		{
			if (shop.GetCurrentHat() != null)
				Build("Hat", shop.GetCurrentHat().Prefab, player.head.transform);
			if (shop.GetCurrentScarf() != null)
				Build("Scarf", shop.GetCurrentScarf().Prefab, player.body.transform);
		}

		if (shader == null || reloadShader)
		{
			var menuPlayer = MonoBehaviorSingleton<MainMenuPlayer>.Instance;
			shader = QualityManager.HasHighQualityShading() ? menuPlayer.highQualityMainMenuShader : menuPlayer.mainMenuShader;
		}
		foreach (var renderer in player.GetComponentsInChildren<Renderer>())
			renderer.material.shader = shader;
		return player;
	}

	private GameObject Build(string tag, string prefabName, Transform parent)
	{
		var model = (GameObject)Instantiate(Resources.Load("Character/" + tag + "/" + AccessoryManager.UnskinString(prefabName)));
		model.transform.SetParent(parent, false);
		var skin = MonoBehaviorSingleton<AccessoryManager>.Instance.GetAccessoryPrefabSkinTexture(prefabName);
		if (skin != null)
			RecursiveReskin(model.transform, skin, false);
		return model;
	}

	/// <summary>
	/// Gives every renderer under root the texture: on the shared material, or on the renderer's
	/// own copy of it unless shared is set.
	/// </summary>
	public static void RecursiveReskin(Transform root, Texture texture, bool shared)
	{
		foreach (var renderer in root.GetComponentsInChildren<Renderer>(true))
			(shared ? renderer.sharedMaterial : renderer.material).mainTexture = texture;
	}
}
