/*
 * Holds each downloaded texture under its url for the session; caching a url again replaces its
 * texture.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pictures downloaded so far, by url.
/// </summary>
public static class SocialTextureCacheManager
{
	private static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

	public static void CacheTexture(string url, WWW request)
	{
		textures[url] = request.texture;
	}

	public static bool ContainsTexture(string url)
	{
		return url != null && textures.ContainsKey(url);
	}

	/// <summary>
	/// Throws for a url not cached, so check ContainsTexture first.
	/// </summary>
	public static Texture2D GetTexture(string url)
	{
		return textures[url];
	}
}
