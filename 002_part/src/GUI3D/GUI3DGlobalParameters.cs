using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins of the GUI, read from GUI3D/Skins under Resources: one line per skin with its group,
/// name, texture and region ("Group Name Texture X Y Width Height"). Skins sharing a texture share
/// one material.
/// </summary>
public class GUI3DGlobalParameters
{
	private static GUI3DGlobalParameters instance;

	private readonly Dictionary<string, GUI3DSkin> skins = new Dictionary<string, GUI3DSkin>();
	private readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
	private readonly Shader shader = new Shader("GUI3D/Unlit", "_Color");

	public static GUI3DGlobalParameters Instance
	{
		get
		{
			if (instance == null)
				instance = new GUI3DGlobalParameters();
			return instance;
		}
	}

	private GUI3DGlobalParameters()
	{
		var data = Resources.Load<TextAsset>("GUI3D/Skins");
		foreach (var line in data.text.Split('\n'))
		{
			var f = line.Trim().Split(' ');
			if (f.Length < 7 || f[0].StartsWith("#"))
				continue;
			var region = new Rect(float.Parse(f[3]), float.Parse(f[4]), float.Parse(f[5]), float.Parse(f[6]));
			skins[f[0] + "/" + f[1]] = new GUI3DSkin(new GUI3DSkinType(f[0], f[1]), f[2], region);
		}
	}

	/// <summary>None when the data holds no such skin.</summary>
	public GUI3DSkinType GetSkinType(string skinGroup, string skinName)
	{
		GUI3DSkin skin;
		return skins.TryGetValue(skinGroup + "/" + skinName, out skin) ? skin.Type : GUI3DSkinType.None;
	}

	/// <summary>
	/// The skin with its material; the material's texture is loaded the first time.
	/// </summary>
	public GUI3DSkin GetSkin(GUI3DSkinType skinType)
	{
		GUI3DSkin skin;
		if (skinType == null || !skins.TryGetValue(skinType.ToString(), out skin))
			return null;
		if (skin.Material == null)
			skin.Material = GetMaterial(skin.TexturePath);
		if (skin.Material.mainTexture == null)
			skin.Material.mainTexture = Resources.Load<Texture2D>(skin.TexturePath);
		return skin;
	}

	private Material GetMaterial(string texturePath)
	{
		Material material;
		if (!materials.TryGetValue(texturePath, out material))
		{
			material = new Material(shader);
			material.name = texturePath;
			materials[texturePath] = material;
		}
		return material;
	}

	/// <summary>
	/// Loads an HD skin's own texture. Without keepLoaded the skin is volatile, to be released by
	/// ClearVolatileTexture; when the HD texture is missing the HD skin shows the standard skin's
	/// material.
	/// </summary>
	public void LoadHDMaterial(GUI3DSkinType hdSkinType, GUI3DSkinType skinType, bool keepLoaded)
	{
		var hd = GetSkin(hdSkinType);
		if (hd == null)
			return;
		if (hd.Material.mainTexture == null)
		{
			var standard = GetSkin(skinType);
			if (standard != null)
				hd.Material = standard.Material;
		}
		hd.IsVolatile = !keepLoaded && hd.Material.mainTexture != null && hd.Material.name == hd.TexturePath;
	}

	/// <summary>
	/// Releases a volatile skin's texture; GetSkin loads it again when it is next needed.
	/// </summary>
	public void ClearVolatileTexture(GUI3DSkin skin)
	{
		Resources.UnloadAsset(skin.Material.mainTexture);
		skin.Material.mainTexture = null;
		skin.IsVolatile = false;
	}
}
