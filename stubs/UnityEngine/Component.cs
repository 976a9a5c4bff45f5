// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the component side of the
// object model, enabling and disabling, and coroutines (stepped by Host.Frame).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject owner;

		internal void Attach(GameObject go)
		{
			owner = go;
			destroyed = false;
			go.components.Add(this);
			OnAttach();
		}

		internal virtual void OnAttach()
		{
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		internal override void DestroyNow()
		{
			// Destroying a Transform silently does nothing here; Unity logs an error instead.
			if (this is Transform || destroyed)
				return;
			Host.Release(this);
			Remove();
		}

		internal void Remove()
		{
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		private bool enabledFlag = true;
		internal bool awoken;
		internal bool started;
		/// <summary>Set by OnEnable, cleared by OnDisable.</summary>
		internal bool live;

		/// <summary>
		/// Enabling or disabling an active object's behaviour runs OnEnable or OnDisable.
		/// </summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (value == enabledFlag)
					return;
				enabledFlag = value;
				if (value)
					Host.Enable(this);
				else
					Host.Disable(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; }
		}

		internal override void OnAttach()
		{
			awoken = false;
			started = false;
			live = false;
		}
	}

	/// <summary>
	/// Only StartCoroutine and print here; Unity's MonoBehaviour also has StopCoroutine, Invoke and
	/// others.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// What StartCoroutine returns; yielding it waits until the coroutine ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly System.Collections.Generic.Stack<IEnumerator> routines = new System.Collections.Generic.Stack<IEnumerator>();
		internal int yieldedFrame;
		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
