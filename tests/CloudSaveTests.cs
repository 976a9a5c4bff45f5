using System.Collections.Generic;
using AndroidAccount;
using GarvaRo;
using UnityEngine;
using Xunit;

/// <summary>
/// SolnoLioDataStore saving the player's data on the game's server.
/// </summary>
public class CloudSaveTests
{
	private readonly List<string> log = new List<string>();

	public CloudSaveTests()
	{
		Host.Reset();
		Server.Reset();
		Host.Platform = RuntimePlatform.Android;
		DeviceAccount.Name = "ann@example.com";
	}

	private static void Store(SolnoLioWebDataStoreType android)
	{
		// Config and data store share one object; iOS is fixed to GARVARO, so only the Android
		// choice varies between tests.
		Scene.Add<SolnoLioConfig>("Cloud", c =>
		{
			c.webDSAndroid = android;
			c.webDSIOS = SolnoLioWebDataStoreType.GARVARO;
			c.gameObject.AddComponent<SolnoLioDataStore>();
		});
	}

	private void Logged(bool res, string data)
	{
		log.Add(res + " " + data);
	}

	/// <summary>
	/// Two frames let a write in flight finish before the read, and a third delivers the read's
	/// answer; a user with nothing saved gives null.
	/// </summary>
	private string Saved(string user)
	{
		string saved = null;
		Host.Frame(0.1f);
		Host.Frame(0.1f);
		Server.Read(user, (ok, error, data) => saved = data);
		Host.Frame(0.1f);
		return saved;
	}

	[Fact]
	public void DataWrittenForTheAccountIsReadBack()
	{
		Store(SolnoLioWebDataStoreType.GARVARO);
		SolnoLioDataStore.WriteData("level=3", Logged);
		Host.Frame(0.1f);
		Host.Frame(0.1f);
		SolnoLioDataStore.ReadData(Logged);
		Host.Frame(0.1f);
		Host.Frame(0.1f);

		Assert.Equal(new[] { "True level=3", "True level=3" }, log);
		Assert.Equal("level=3", Saved("ann@example.com"));
	}

	[Fact]
	public void ASecondWriteWithin300SecondsIsSkippedUnlessForced()
	{
		Store(SolnoLioWebDataStoreType.GARVARO);
		SolnoLioDataStore.WriteData("level=3", Logged);
		// This second write comes straight after the first, inside the 300-second window, so it is
		// neither sent nor logged and the Server keeps level=3.
		SolnoLioDataStore.WriteData("level=4", Logged);
		Assert.Equal("level=3", Saved("ann@example.com"));

		// The true argument forces the write despite the window.
		SolnoLioDataStore.WriteData("level=5", true, Logged);
		Assert.Equal("level=5", Saved("ann@example.com"));
		Assert.Equal(new[] { "True level=3", "True level=5" }, log);
	}

	[Fact]
	public void OfflineReadAndWriteAnswerNoNetwork()
	{
		Store(SolnoLioWebDataStoreType.GARVARO);
		Host.InternetReachability = NetworkReachability.NotReachable;
		SolnoLioDataStore.ReadData(Logged);
		SolnoLioDataStore.WriteData("level=3", Logged);

		// Both answers come before any frame is run.
		Assert.Equal(new[] { "False No network connection", "False No network connection" }, log);
		Assert.False(SolnoLioDataStore.IsAvailable());
	}

	[Fact]
	public void EachPlatformHasItsStoreAndWithoutOneEveryCallSaysSo()
	{
		// With NONE for Android, read, write and remove each answer with the missing-backend
		// message, which is compared word for word.
		Store(SolnoLioWebDataStoreType.NONE);
		SolnoLioDataStore.ReadData(Logged);
		SolnoLioDataStore.WriteData("level=3", Logged);
		SolnoLioDataStore.RemoveData(Logged);
		Assert.Equal(3, log.FindAll(l => l == "False There is not backend for the current platform").Count);
		Assert.False(SolnoLioDataStore.IsAvailable());

		// On an iPhone the webDSIOS setting, GARVARO, applies, so the store is available even
		// though Android has NONE.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		Store(SolnoLioWebDataStoreType.NONE);
		Assert.True(SolnoLioDataStore.IsAvailable());
	}

	[Fact]
	public void WithoutAnAccountTheDeviceIdIsTheUserAndRemoveAnswersFailureAtOnce()
	{
		// Without a device account, Host.DeviceUniqueIdentifier names the user on the Server.
		DeviceAccount.Name = null;
		Host.DeviceUniqueIdentifier = "device-42";
		Store(SolnoLioWebDataStoreType.GARVARO);
		SolnoLioDataStore.WriteData("level=3", null);
		Assert.Equal("level=3", Saved("device-42"));

		SolnoLioDataStore.RemoveData(Logged);
		// Remove answers False with empty data before any frame runs, yet the following read finds
		// nothing left for device-42.
		Assert.Equal(new[] { "False " }, log);
		Assert.Null(Saved("device-42"));
	}
}
