using System.Collections.Generic;
using GarvaRo;
using UnityEngine;
using Xunit;

/// <summary>
/// Achievements reported to the leaderboards and achievements backend, and the choice of backend.
/// </summary>
public class AchievementsTests
{
	/// <summary>
	/// Each callback appends its result as text, so a test checks both how many calls came and what
	/// they said.
	/// </summary>
	private readonly List<string> log = new List<string>();
	private readonly SolnoLioAchievements achievements;

	public AchievementsTests()
	{
		Host.Reset();
		Server.Reset();
		// Chooses the backend from the current platform, so it runs after Host.Reset; tests that
		// switch Host.Platform call it again.
		SolnoLioLeaderboardsAndAchievementsBackEnd.Init();
		GamePlayer.PlayerId = "1001";
		GamePlayer.PlayerName = "Ann";
		achievements = Scene.Add<SolnoLioAchievements>("Achievements", a => a.achievementsIds = new[] { "first_run", "pro" });
	}

	private List<string> Unlocked()
	{
		var ids = new List<string>();
		// The half-second frame lets the Server's answer arrive, so the callback has filled ids
		// before they are returned.
		Server.GetAchievements("1001", (ok, error, unlocked) => ids.AddRange(unlocked));
		Host.Frame(0.5f);
		return ids;
	}

	[Fact]
	public void AnUnlockIsReportedToTheServerAndMarkedSubmitted()
	{
		achievements.UnlockAchievement("pro", (ok, error) => log.Add("unlocked " + ok));
		Host.Frame(0.5f);
		Host.Frame(0.5f);

		Assert.Equal(new[] { "pro" }, Unlocked());
		Assert.True(achievements.GetAchievementById("pro").submitted);
		Assert.Equal(new[] { "unlocked True" }, log);
	}

	[Fact]
	public void AnOfflineUnlockStaysPendingUnderItsKey()
	{
		// Offline, the caller is still answered True and pro counts as unlocked, but it is kept
		// locally and not marked submitted.
		Host.InternetReachability = NetworkReachability.NotReachable;
		achievements.UnlockAchievement("pro", (ok, error) => log.Add("unlocked " + ok));
		Host.Frame(3f);

		// The default -1 comes back only for a missing key, so 0 proves the pending key exists and
		// holds 0.
		Assert.Equal(0, PlayerPrefs.GetInt("user:Ann:ach:pro", -1));
		Assert.False(achievements.GetAchievementById("pro").submitted);
		Assert.True(achievements.HasAchievement("pro"));
		Assert.Equal(new[] { "unlocked True" }, log);
	}

	[Fact]
	public void AFailingReportIsRetriedFiveTimesThenDropped()
	{
		// With the Server down, every report fails; unlock is called seven times, with a second of
		// frames after each.
		Server.Down = true;
		for (var i = 0; i < 7; i++)
		{
			achievements.UnlockAchievement("pro", (ok, error) => log.Add(ok.ToString()));
			Host.Frame(0.5f);
			Host.Frame(0.5f);
			// After the fourth failed call the unlock is still pending locally.
			if (i == 3)
				Assert.Equal(0, PlayerPrefs.GetInt("user:Ann:ach:pro", -1));
		}

		// attempt stops at 5 although seven calls were made, and the key is gone, so the unlock
		// was dropped rather than retried forever.
		Assert.Equal(5, achievements.GetAchievementById("pro").attempt);
		Assert.False(PlayerPrefs.HasKey("user:Ann:ach:pro"));
		// The Server comes back only for this read, which shows nothing reached it.
		Server.Down = false;
		Assert.Empty(Unlocked());
	}

	[Fact]
	public void LoadingTakesTheServersStateAndSendsWhatIsPending()
	{
		// first_run is put on the Server directly, without the component, so only a load can teach
		// the component about it.
		Server.Unlock("1001", "first_run", (ok, error, id) => { });
		Host.InternetReachability = NetworkReachability.NotReachable;
		achievements.UnlockAchievement("pro", null);
		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		achievements.LoadAchievements((ok, error) => log.Add("loaded " + ok));
		// Eight half-second frames give the load and the send of pro that follows it time to
		// finish.
		for (var i = 0; i < 8; i++)
			Host.Frame(0.5f);

		Assert.Equal(new[] { "loaded True" }, log);
		Assert.True(achievements.HasAchievement("first_run"));
		Assert.Equal(new[] { "first_run", "pro" }, Unlocked());
		Assert.False(PlayerPrefs.HasKey("user:Ann:ach:pro"));
	}

	[Fact]
	public void AnOfflineUnlockIsRestoredAfterARestartAndSentOnTheNextLoad()
	{
		Host.InternetReachability = NetworkReachability.NotReachable;
		achievements.UnlockAchievement("pro", null);
		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// A new component in place of the destroyed one stands for a restart; only PlayerPrefs
		// carries the pending pro across.
		Object.Destroy(achievements.gameObject);
		var restarted = Scene.Add<SolnoLioAchievements>("Achievements", a => a.achievementsIds = new[] { "first_run", "pro" });

		// Reads the pending pro back from PlayerPrefs, so HasAchievement is true before anything
		// is loaded.
		restarted.LoadPendingsFromLocal();
		Assert.True(restarted.HasAchievement("pro"));
		restarted.LoadAchievements(null);
		for (var i = 0; i < 8; i++)
			Host.Frame(0.5f);

		Assert.Equal(new[] { "pro" }, Unlocked());
	}

	[Fact]
	public void AnUnlockNotYetSentOutlivesALoadOfTheServersOlderState()
	{
		// On the Game Center backend as G:7, pro is reported at 50 percent, below the 100 needed
		// for completed, so the loaded state is older than the unlock.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		SolnoLioLeaderboardsAndAchievementsBackEnd.Init();
		Host.GameCenterUser = "G:7";
		Social.localUser.Authenticate(ok => { });
		Social.ReportProgress("pro", 50.0, ok => { });

		achievements.UnlockAchievement("pro", null);
		achievements.LoadAchievements(null);
		Host.Frame(0.5f);

		Assert.True(achievements.GetAchievementById("pro").submitted);
	}

	[Fact]
	public void TheBackendIsGameCenterOnlyOnAnIPhoneThatAsksForIt()
	{
		// After Host.Reset the platform is not an iPhone, so all three GarvaRo backends are
		// chosen.
		Assert.IsType<BackendGarvaRo>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase());
		Assert.IsType<BackendLeaderboardsGarvaRo>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards());
		Assert.IsType<BackendAchievementsGarvaRo>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendAchievements());

		Host.Platform = RuntimePlatform.IPhonePlayer;
		SolnoLioLeaderboardsAndAchievementsBackEnd.Init();
		var gameCenter = SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase();
		Assert.IsType<BackendGameCenter>(gameCenter);
		Assert.IsType<BackendLeaderboardsGameCenter>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendLeaderboards());
		Assert.IsType<BackendAchievementsGameCenter>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendAchievements());
		Assert.False(gameCenter.IsServiceAvailable());
		Host.GameCenterUser = "G:7";
		Social.localUser.Authenticate(ok => { });
		Assert.True(gameCenter.IsServiceAvailable());

		// With useGameCenter false at Init, even an iPhone gets GarvaRo; the flag is restored
		// right after Init and the choice already made stays.
		ConfigParams.Instance.useGameCenter = false;
		SolnoLioLeaderboardsAndAchievementsBackEnd.Init();
		ConfigParams.Instance.useGameCenter = true;
		Assert.IsType<BackendGarvaRo>(SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase());
	}
}
