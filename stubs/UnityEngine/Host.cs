// The engine stand-in's host: what the engine itself would do around the scripts. It keeps the
// live objects, sends the message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy,
// OnApplicationPause) by name, steps coroutines, runs frames and holds the device settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly Dictionary<string, string> redirects = new Dictionary<string, string>();

		/// <summary>What Application.platform answers.</summary>
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		/// <summary>What Application.isEditor answers.</summary>
		public static bool IsEditor;
		/// <summary>What Application.internetReachability answers.</summary>
		public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>What SystemInfo.deviceUniqueIdentifier answers.</summary>
		public static string DeviceUniqueIdentifier = Environment.MachineName;
		/// <summary>What SystemInfo.deviceModel answers.</summary>
		public static string DeviceModel = "PC";
		/// <summary>Set once a script calls Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>What Application.loadedLevelName answers; Application.LoadLevel sets it.</summary>
		public static string LoadedLevel = "";
		/// <summary>The Game Center player Social.localUser signs in as; null: signing in fails.</summary>
		public static string GameCenterUser;

		/// <summary>
		/// Forgets every object and coroutine and resets time, input, PlayerPrefs and the
		/// settings above, as on a fresh device.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (var component in go.components)
					component.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Platform = RuntimePlatform.LinuxPlayer;
			IsEditor = false;
			InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			DeviceUniqueIdentifier = Environment.MachineName;
			DeviceModel = "PC";
			QuitRequested = false;
			LoadedLevel = "";
			GameCenterUser = null;
			Social.Reset();
			redirects.Clear();
		}

		/// <summary>
		/// Like an entry in the device's hosts file: WWW requests to the host name go to the given
		/// host and port instead (for example a listener on this machine).
		/// </summary>
		public static void Redirect(string hostName, string hostAndPort)
		{
			redirects[hostName] = hostAndPort;
		}

		/// <summary>
		/// Runs one frame: advances the clocks by deltaTime, runs Start on the behaviours that
		/// have not started, then Update, then resumes the coroutines that yielded on an earlier
		/// frame. Keys and buttons pressed for this frame are released after it.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			var behaviours = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				foreach (var component in go.components)
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);

			foreach (var behaviour in behaviours)
				if (behaviour.isActiveAndEnabled && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			foreach (var behaviour in behaviours)
				if (behaviour.isActiveAndEnabled && behaviour.started)
					Send(behaviour, "Update");

			foreach (var coroutine in coroutines.ToArray())
				if (coroutine.yieldedFrame < Time.frameCount)
					Step(coroutine);
			Input.EndFrame();
		}

		/// <summary>
		/// Runs frames of deltaTime until the condition holds, sleeping between them so that
		/// background work (WWW requests) can finish; false when maxFrames pass first.
		/// </summary>
		public static bool RunUntil(Func<bool> condition, float deltaTime, int maxFrames)
		{
			for (var i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				Frame(deltaTime);
				System.Threading.Thread.Sleep(1);
			}
			return condition();
		}

		/// <summary>The key counts as pressed down (Input.GetKeyDown) during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		/// <summary>The named button counts as pressed down (Input.GetButtonDown) during the next frame.</summary>
		public static void PressButton(string buttonName)
		{
			Input.PressButton(buttonName);
		}

		/// <summary>Holds the named input axis (Input.GetAxis) at the value until changed.</summary>
		public static void SetAxis(string axisName, float value)
		{
			Input.SetAxis(axisName, value);
		}

		/// <summary>
		/// Sends OnApplicationPause to every active behaviour, as when the app goes to or comes
		/// back from the background.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var component in go.components.ToArray())
						if (component is MonoBehaviour && ((MonoBehaviour)component).isActiveAndEnabled)
							Send((MonoBehaviour)component, "OnApplicationPause", paused);
		}

		internal static IEnumerable<GameObject> Objects()
		{
			return objects.ToArray();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			objects.Remove(go);
		}

		/// <summary>
		/// Calls the named message method if the behaviour's class (or a base class) declares
		/// one with those parameters, public or not.
		/// </summary>
		internal static void Send(Behaviour behaviour, string message, params object[] args)
		{
			if (!(behaviour is MonoBehaviour))
				return;
			var method = Find(behaviour.GetType(), message, args.Length);
			if (method == null)
				return;
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static MethodInfo Find(Type type, string message, int parameters)
		{
			var key = type.FullName + ":" + message;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (method.Name == message && method.GetParameters().Length == parameters && !method.IsGenericMethod)
						found = method;
			methods[key] = found;
			return found;
		}

		/// <summary>
		/// A component added to an active object, or an object becoming active: Awake once, then
		/// OnEnable when enabled.
		/// </summary>
		internal static void Wake(Component component)
		{
			var behaviour = component as Behaviour;
			if (behaviour == null || behaviour.destroyed)
				return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			Enable(behaviour);
		}

		/// <summary>
		/// OnEnable once each time a woken behaviour becomes enabled and active.
		/// </summary>
		internal static void Enable(Behaviour behaviour)
		{
			if (behaviour.live || !behaviour.awoken || !behaviour.isActiveAndEnabled)
				return;
			behaviour.live = true;
			Send(behaviour, "OnEnable");
		}

		/// <summary>
		/// OnDisable once when a behaviour that had OnEnable stops being enabled and active.
		/// </summary>
		internal static void Disable(Behaviour behaviour)
		{
			if (!behaviour.live)
				return;
			behaviour.live = false;
			Send(behaviour, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (var component in go.components.ToArray())
				Wake(component);
			foreach (Transform child in go.transform)
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var component in go.components.ToArray())
			{
				var behaviour = component as Behaviour;
				if (behaviour != null && behaviour.live)
				{
					StopCoroutines(behaviour);
					Disable(behaviour);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		/// <summary>
		/// A destroyed component: OnDisable when it had OnEnable, then OnDestroy when it had
		/// woken, and its coroutines end.
		/// </summary>
		internal static void Release(Component component)
		{
			var behaviour = component as Behaviour;
			if (behaviour == null)
				return;
			StopCoroutines(behaviour);
			Disable(behaviour);
			if (behaviour.awoken)
				Send(behaviour, "OnDestroy");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routines.Push(routine);
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		private static void StopCoroutines(Behaviour owner)
		{
			coroutines.RemoveAll(c => c.owner == (object)owner);
		}

		/// <summary>
		/// Resumes the innermost routine unless what it yielded still holds it: a nested
		/// coroutine or routine until it ends, a WWW until it is done. A null or
		/// WaitForEndOfFrame holds it until the next frame.
		/// </summary>
		private static void Step(Coroutine coroutine)
		{
			while (coroutine.routines.Count > 0)
			{
				var routine = coroutine.routines.Peek();
				var current = routine.Current;
				if (current is Coroutine && !((Coroutine)current).done)
					return;
				if (current is WWW && !((WWW)current).isDone)
					return;

				if (!routine.MoveNext())
				{
					coroutine.routines.Pop();
					continue;
				}
				current = routine.Current;
				if (current is IEnumerator)
				{
					coroutine.routines.Push((IEnumerator)current);
					continue;
				}
				coroutine.yieldedFrame = Time.frameCount;
				return;
			}
			coroutine.done = true;
			coroutines.Remove(coroutine);
		}
	}
}
