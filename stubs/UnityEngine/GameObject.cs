// Stand-in for UnityEngine.GameObject: components, activation and the lookups the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private readonly Transform ownTransform;
		private bool active = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			Host.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components)
				AddComponent(type);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveFlag(bool value)
		{
			active = value;
		}

		/// <summary>
		/// Activating runs Awake (once) and OnEnable on the behaviours that become active;
		/// deactivating runs OnDisable and stops their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == active)
				return;
			var was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				if (value)
					Host.Activate(this);
				else
					Host.Deactivate(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Components that a [RequireComponent] names are added first when missing. On an active
		/// object a behaviour gets Awake, then OnEnable, at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (require.m_Type0 != type && GetComponent(require.m_Type0) == null)
					AddComponent(require.m_Type0);

			var component = (Component)Activator.CreateInstance(type, true);
			component.Attach(this);
			if (activeInHierarchy)
				Host.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in components)
				if (component is T)
					return (T)(object)component;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (var component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (var component in components)
				if (component is T)
					found.Add((T)(object)component);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			var found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// This object first, then its children depth first; inactive objects only when asked.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform)
				Collect(child.gameObject, includeInactive, found);
		}

		/// <summary>
		/// Runs OnDisable on the behaviours of the whole tree while all its components are there,
		/// destroys the children, then runs OnDestroy on this object's behaviours before they are
		/// removed, and detaches it from its parent.
		/// </summary>
		internal override void DestroyNow()
		{
			Host.Deactivate(this);
			foreach (Transform child in transform)
				child.gameObject.DestroyNow();
			var owned = components.FindAll(component => !(component is Transform));
			foreach (var component in owned)
				Host.Release(component);
			foreach (var component in owned)
				component.Remove();
			ownTransform.parent = null;
			ownTransform.destroyed = true;
			base.DestroyNow();
			Host.Unregister(this);
		}
	}
}
