// Stand-ins for the engine's rendering types. Nothing is drawn: each type only keeps the values
// the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath
	{
		UsePlayerSettings,
		VertexLit,
		Forward,
		DeferredLighting
	}

	public class Shader : Object
	{
		internal readonly List<string> properties;

		/// <summary>For the host: a shader with its name and the properties it declares.</summary>
		public Shader(string name, params string[] properties)
		{
			this.name = name;
			this.properties = new List<string>(properties);
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors;

		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader.name;
			colors = new Dictionary<string, Color>();
		}

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return shader != null && shader.properties.Contains(propertyName);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : Color.white;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Reads the size from PNG data (the IHDR header); the pixels themselves are not kept.
		/// </summary>
		internal static Texture2D FromImage(byte[] data)
		{
			var texture = new Texture2D(0, 0);
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				texture.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				texture.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return texture;
		}
	}

	public class Renderer : Component
	{
		private Material shared;
		private bool instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return shared; }
			set
			{
				shared = value;
				instanced = false;
			}
		}

		/// <summary>
		/// The first read gives this renderer its own copy of the shared material, as in the
		/// engine.
		/// </summary>
		public Material material
		{
			get
			{
				if (!instanced && shared != null)
				{
					shared = new Material(shared);
					instanced = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60f;
		public RenderingPath renderingPath;
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) ? (float)value : 0f;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleSystem : Component
	{
	}

	public static class LayerMask
	{
		private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>
		/// The built-in layers keep their engine numbers; each other name gets the next user
		/// layer (8 on) the first time it is asked for.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!layers.Contains(layerName))
				layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}
}
