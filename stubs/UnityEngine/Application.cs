// Stand-in for UnityEngine.Application and SystemInfo: the device as the host set it up.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		LinuxEditor
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return Host.Platform; }
		}

		public static bool isEditor
		{
			get { return Host.IsEditor; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Host.InternetReachability; }
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
		}

		/// <summary>The scene last loaded; the host sets the first one.</summary>
		public static string loadedLevelName
		{
			get { return Host.LoadedLevel; }
		}

		/// <summary>
		/// Scenes are not part of this stand-in: loading one only records its name, and no object
		/// is unloaded.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Host.LoadedLevel = name;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Host.DeviceUniqueIdentifier; }
		}

		public static string deviceModel
		{
			get { return Host.DeviceModel; }
		}
	}
}
