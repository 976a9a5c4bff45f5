using UnityEngine;

/// <summary>
/// A GUI element showing one skin through the renderer on its object. A zero ObjectSize takes
/// the skin's own size when the material is refreshed.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class GUI3DObject : MonoBehaviour
{
	public GUI3DSkinType Skin = GUI3DSkinType.None;
	public Vector2 ObjectSize;
	public Color color = Color.white;
	/// <summary>Gives this object its own copy of the skin's material, so its colour is its own.</summary>
	public bool DuplicateMaterial;
	/// <summary>The part of the material's texture shown, as RefreshUV last set it.</summary>
	public Rect UV = new Rect(0f, 0f, 1f, 1f);

	public bool IsSkinned
	{
		get { return Skin != null && Skin != GUI3DSkinType.None; }
	}

	public Material ImageMaterial
	{
		get { return GetComponent<Renderer>().sharedMaterial; }
	}

	public void RefreshMaterial(GUI3DSkinType skin)
	{
		RefreshMaterial(skin, false);
	}

	/// <summary>
	/// Shows the skin: without force, a skin already shown is left as it is.
	/// </summary>
	public void RefreshMaterial(GUI3DSkinType skin, bool force)
	{
		if (skin == Skin && ImageMaterial != null && !force)
			return;
		Skin = skin;
		var data = GUI3DGlobalParameters.Instance.GetSkin(skin);
		Material material = null;
		if (data != null)
		{
			if (ObjectSize == Vector2.zero)
				ObjectSize = data.Size;
			material = DuplicateMaterial ? new Material(data.Material) : data.Material;
			if (DuplicateMaterial)
				material.color = color;
		}
		GetComponent<Renderer>().sharedMaterial = material;
		RefreshUV();
	}

	public void RefreshUV()
	{
		var data = GUI3DGlobalParameters.Instance.GetSkin(Skin);
		UV = data == null || ImageMaterial == null ? new Rect(0f, 0f, 1f, 1f) : data.GetUV(ImageMaterial.mainTexture);
	}

	public void SetVisible(bool visible)
	{
		GetComponent<Renderer>().enabled = visible;
	}
}
