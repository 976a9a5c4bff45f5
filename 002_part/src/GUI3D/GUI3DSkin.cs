using UnityEngine;

/// <summary>
/// One image of the GUI: the texture it lies in, its region there in pixels, and the material
/// that shows it. A volatile skin's texture is loaded on demand and released after use.
/// </summary>
public class GUI3DSkin
{
	public readonly GUI3DSkinType Type;
	public readonly string TexturePath;
	public readonly Rect Region;
	public Material Material;
	public bool IsVolatile;

	public GUI3DSkin(GUI3DSkinType type, string texturePath, Rect region)
	{
		Type = type;
		TexturePath = texturePath;
		Region = region;
	}

	public Vector2 Size
	{
		get { return new Vector2(Region.width, Region.height); }
	}

	/// <summary>
	/// The region as a fraction of the texture the material shows; a texture that is not this
	/// skin's own (or none) is shown whole.
	/// </summary>
	public Rect GetUV(Texture texture)
	{
		if (texture == null || texture.name != System.IO.Path.GetFileName(TexturePath) || texture.width == 0 || texture.height == 0)
			return new Rect(0f, 0f, 1f, 1f);
		return new Rect(Region.x / texture.width, Region.y / texture.height, Region.width / texture.width, Region.height / texture.height);
	}
}
