// Stand-in for the Unity engine's object model (UnityEngine.Object): names, instance ids, the
// "destroyed compares equal to null" rule, Destroy, FindObjectOfType and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object compares equal to null, as in the engine. Destroy, however, acts at once
	/// here, where Unity destroys at the end of the frame.
	/// </summary>
	public class Object
	{
		private static int nextInstanceId;
		private int instanceId = ++nextInstanceId;
		private string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		private static bool IsNull(Object obj)
		{
			return (object)obj == null || obj.destroyed;
		}

		public static implicit operator bool(Object obj)
		{
			return !IsNull(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other == null ? IsNull(this) : other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static void Destroy(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		/// <summary>
		/// The stand-in loads no scenes, so nothing is ever unloaded and every object already
		/// survives a level load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Host.Objects())
				if (go.activeInHierarchy)
					foreach (var component in go.components)
						if (type.IsInstanceOfType(component))
							return component;
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate(original);
			var transform = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			// Awake and OnEnable of the copy have already run inside Instantiate before this
			// position and rotation are set. The engine sets them first.
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// A GameObject or component is copied with its whole object tree: every component is
		/// copied field by field, and references into the copied tree point at the copies. Other
		/// objects (materials, textures) are copied on their own.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");

			var component = original as Component;
			var root = component != null ? component.gameObject : original as GameObject;
			if (root == null)
			{
				var copy = (Object)original.MemberwiseClone();
				copy.instanceId = ++nextInstanceId;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>();
			var rootCopy = CopyTree(root, null, map);
			rootCopy.name = root.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component)
					Remap((Component)pair.Value, map);
			Host.Activate(rootCopy);
			return component != null ? map[component] : rootCopy;
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.SetActiveFlag(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform, parent);
			foreach (var component in source.components)
			{
				if (component is Transform)
					continue;
				// MemberwiseClone copies every field, unserialized private ones too, and the copy
				// shares any reference that Remap does not replace. The engine copies only
				// serialized fields.
				var clone = (Component)component.MemberwiseClone();
				clone.instanceId = ++nextInstanceId;
				clone.Attach(copy);
				map[component] = clone;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (var type = copy.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = field.GetValue(copy);
					var obj = value as Object;
					if (obj != null && map.ContainsKey(obj))
						field.SetValue(copy, map[obj]);
					else if (value is Object[])
					{
						var array = (Array)((Array)value).Clone();
						for (var i = 0; i < array.Length; i++)
						{
							var item = array.GetValue(i) as Object;
							if (item != null && map.ContainsKey(item))
								array.SetValue(map[item], i);
						}
						field.SetValue(copy, array);
					}
					else if (value is IList && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
					{
						var list = (IList)Activator.CreateInstance(value.GetType());
						foreach (var item in (IList)value)
							list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
						field.SetValue(copy, list);
					}
				}
			}
		}
	}
}
