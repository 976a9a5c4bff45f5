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

	/// <summary>This object's own material, so what is written into it shows on this object alone.</summary>
	public Material ImageMaterial
	{
		get { return GetComponent<Renderer>().material; }
	}

	public void RefreshMaterial(GUI3DSkinType skin)
	{
		RefreshMaterial(skin, false);
	}

	/// <summary>
	/// Shows the skin, or keeps the renderer's material when the skin has no data: without force,
	/// a skin already shown with its size is left as it is.
	/// </summary>
	public void RefreshMaterial(GUI3DSkinType skin, bool force)
	{
		var renderer = GetComponent<Renderer>();
		if (skin == Skin && renderer.sharedMaterial != null && ObjectSize != Vector2.zero && !force)
			return;
		Skin = skin;
		var data = GUI3DGlobalParameters.Instance.GetSkin(skin);
		var material = data != null ? data.Material : renderer.sharedMaterial;
		if (data != null && ObjectSize == Vector2.zero)
			ObjectSize = data.Size;
		if (DuplicateMaterial && material != null)
		{
			material = new Material(material);
			material.color = color;
		}
		renderer.sharedMaterial = material;
		RefreshUV();
	}

	public void RefreshUV()
	{
		var data = GUI3DGlobalParameters.Instance.GetSkin(Skin);
		var material = GetComponent<Renderer>().sharedMaterial;
		UV = data == null || material == null ? new Rect(0f, 0f, 1f, 1f) : data.GetUV(material.mainTexture);
	}

	public void SetVisible(bool visible)
	{
		GetComponent<Renderer>().enabled = visible;
	}
}
