using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Facebook.Unity;
using GarvaRo;
using UnityEngine;
using Xunit;

/// <summary>
/// The friends leaderboard and the friends' names and pictures. Pictures are served by a loopback
/// listener that answers each request after a short wait and counts how many run at once.
/// </summary>
public class FriendsLeaderboardTests : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly string url;
	/// <summary>
	/// Handler threads update both counts under a lock on listener: running is how many downloads
	/// are in progress, and mostRunning is the peak.
	/// </summary>
	private int running, mostRunning;
	/// <summary>A prefix making this test's ids, and so its picture urls, its own: the picture cache outlives a test.</summary>
	private readonly string p = (++runs) + "-";
	/// <summary>
	/// Counts constructions across the process, so each test gets a fresh prefix.
	/// </summary>
	private static int runs;
	/// <summary>The leaderboard state's panel, which the leaderboard is built under.</summary>
	private static GameObject panel;
	/// <summary>
	/// Face pictures start as an 8 by 8 texture, so a width of 64 later shows that a downloaded
	/// picture replaced it.
	/// </summary>
	private static readonly Material face = new Material(new Shader("Face")) { mainTexture = new Texture2D(8, 8) };
	private static readonly Material bar = new Material(new Shader("Bar"));
	private static readonly Material font = new Material(new Shader("Font"));

	public FriendsLeaderboardTests()
	{
		Host.Reset();
		FacebookHost.Reset();
		Server.Reset();
		// Binding port 0 lets the system pick a free port; the probe is stopped so the
		// HttpListener can take that port, and graph requests are redirected to it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		Host.Redirect("graph.facebook.com", "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port);
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		// GetContext blocks, so Serve runs on its own thread.
		new Thread(Serve).Start();

		FacebookHost.User = new FacebookUser { Id = p + "1001", Name = "Ann Lee" };
		// Each id is built from the list's count before the add: Bob is 2000, then Cy, Dorothy and
		// Eve, and Fay is 2004.
		foreach (var name in new[] { "Bob Ray", "Cy Moe", "Dorothy Dee", "Eve Oak", "Fay Ash" })
			FacebookHost.Friends.Add(new FacebookUser { Id = p + "200" + FacebookHost.Friends.Count, Name = name });
		// Arguments are board, id, score and the level the rows show: Bob 900 at 5, Cy 0 at 1,
		// Dorothy 700 at 2, Eve 400 at 3; Fay has no score.
		Server.SetScore("score", p + "2000", 900, 5);
		Server.SetScore("score", p + "2001", 0, 1);
		Server.SetScore("score", p + "2002", 700, 2);
		Server.SetScore("score", p + "2003", 400, 3);
		panel = new GameObject("LeaderboardPanel");
		// The Main and Leaderboard states are joined by GoLeaderboard, the transition that
		// OpenLeaderboard fires.
		Scene.Gui("Main", new[] { Scene.State("Main"), Scene.State("Leaderboard", panel) }, Scene.Transition("GoLeaderboard", "Main", "Leaderboard"));
		Scene.Popup("Processing");
		SolnoLioSocial.Instance.LoginFacebook();
	}

	public void Dispose()
	{
		// Closing the listener makes GetContext throw, which ends Serve's loop.
		listener.Close();
	}

	/// <summary>Each picture is a PNG header, 64 wide and 60 high plus the id's last digit.</summary>
	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			new Thread(() =>
			{
				// The count covers the whole 100 ms wait, so requests that overlap raise
				// mostRunning.
				lock (listener)
					mostRunning = Math.Max(mostRunning, ++running);
				Thread.Sleep(100);
				var png = new byte[24];
				// A PNG header keeps the width in bytes 16 to 19 and the height in bytes 20 to 23,
				// big-endian. The width is 64, and the height is 60 plus the last digit of the
				// first path segment: a segment ending in 2 gives 62.
				new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
				png[19] = 64;
				png[23] = (byte)(60 + context.Request.Url.AbsolutePath.Split('/')[1].Last() - '0');
				lock (listener)
					running--;
				// The response may be disposed once Dispose has closed the listener, and that is
				// ignored.
				try { context.Response.Close(png, false); }
				catch (ObjectDisposedException) { }
			}).Start();
		}
	}

	private static GUI3DObject Face(GameObject parent)
	{
		return Scene.Add<GUI3DObject>("Face", o => o.GetComponent<Renderer>().sharedMaterial = face, parent);
	}

	/// <summary>All rows share their face, bar and font materials, as rows of one prefab do.</summary>
	private static LeaderboardPage Page(int rows)
	{
		var page = Scene.Add<LeaderboardPage>("Page");
		for (var i = 0; i < rows; i++)
			Scene.Add<LeaderboardScoreItem>("Row", r =>
			{
				r.rank = Scene.Add<GUI3DText>("Rank", null, r.gameObject);
				r.score = Scene.Add<GUI3DText>("Score", null, r.gameObject);
				r.username = Scene.Add<GUI3DText>("Name", t => t.GetComponent<Renderer>().sharedMaterial = font, r.gameObject);
				r.levelText = Scene.Add<GUI3DText>("Level", null, r.gameObject);
				r.bar = Scene.Add<GUI3DObject>("Bar", b => b.GetComponent<Renderer>().sharedMaterial = bar, r.gameObject);
				r.friendImage = Face(r.gameObject);
			}, page.gameObject).gameObject.SetActive(false);
		return page;
	}

	private static LeaderboardGUI Leaderboard(int rowsPerPage)
	{
		// Two pages of rowsPerPage rows each; the GUI is placed under panel.
		var slider = Scene.Add<LeaderboardPageSlider>("Slider", s =>
		{
			s.ItemsPerPage = rowsPerPage;
			s.Pages = new[] { Page(rowsPerPage), Page(rowsPerPage) };
		});
		return Scene.Add<LeaderboardGUI>("Leaderboard", g =>
		{
			g.pageSlider = slider;
			g.resetText = Scene.Add<GUI3DText>("Reset", t => t.gameObject.AddComponent<LeaderboardResetText>()).GetComponent<LeaderboardResetText>();
			g.retryButton = Scene.Add<GUI3DButton>("Retry", b => b.gameObject.AddComponent<RetryGetScoresButton>());
			g.inviteText = Scene.Add<GUI3DText>("Invite");
		}, panel);
	}

	private static void OpenLeaderboard()
	{
		// Releasing this button fires GoLeaderboard, and two short frames then let the leaderboard
		// open and start its fetch.
		Scene.Add<GUI3DButton>("Leaderboards", b =>
		{
			b.ExcuteTransition = "GoLeaderboard";
			b.gameObject.AddComponent<LeaderboardsButton>();
		}).OnRelease(Vector3.zero);
		Host.Frame(0.05f);
		Host.Frame(0.05f);
	}

	/// <summary>Each shown row, marked "me" when its name and bar are green, "?" when either is neither green nor white.</summary>
	private static string[] Rows(LeaderboardPage page)
	{
		return page.Slots.Where(s => s.gameObject.activeSelf).Cast<LeaderboardScoreItem>()
			.Select(r => r.rank.Text + " " + r.username.Text + " " + r.score.Text + " " + r.levelText.Text + Mark(r)).ToArray();
	}

	private static string Mark(LeaderboardScoreItem row)
	{
		var name = row.username.GetComponent<Renderer>().sharedMaterial.color;
		var bar = row.bar.GetComponent<Renderer>().sharedMaterial.color;
		if (name == Color.green && bar == Color.green)
			return " me";
		// Any other row needs a white name and a half-transparent white bar, or it is marked " ?".
		return name == Color.white && bar == new Color(1, 1, 1, 0.5f) ? "" : " ?";
	}

	/// <summary>The heights of the pictures a page's rows show, which tell whose they are.</summary>
	private static int[] Pictures(LeaderboardPage page)
	{
		return page.Slots.Where(s => s.gameObject.activeSelf).Select(s => ((LeaderboardScoreItem)s).friendImage.ImageMaterial.mainTexture.height).ToArray();
	}

	private static bool ShowsPicture(GUI3DObject image)
	{
		return image.ImageMaterial.mainTexture.width == 64;
	}

	[Fact]
	public void FriendsAndThePlayerAreRankedByScoreWithTheirPicturesTwoDownloadsAtATime()
	{
		// The Server has Ann at level 9, but her row must show 7, the level from
		// PlayerAccount.GameData.
		Server.SetScore("score", p + "1001", 300, 9);
		PlayerAccount.GameData.Level = 7;
		// 2 days, 5 hours and 30 minutes is shown as "2 days 5 hours".
		Server.TimeLeftToReset = new TimeSpan(2, 5, 30, 0);
		var gui = Leaderboard(3);

		OpenLeaderboard();
		// With 3 rows per page, Ann's fourth place falls on page 1, and the slider opens there.
		Assert.Equal(1, gui.pageSlider.CurrentPage);
		Assert.Equal(new[] { "4 Ann Lee 300 7 me" }, Rows(gui.pageSlider.Pages[1]));

		gui.pageSlider.CurrentPage = 0;
		var page = gui.pageSlider.Pages[0];
		// RunUntil must report true, which means every row on page 0 ended up with a 64-wide
		// downloaded picture.
		Assert.True(Host.RunUntil(() => page.Slots.All(s => ShowsPicture(((LeaderboardScoreItem)s).friendImage)), 0.05f, 2000));
		// Friends show their first name only; Cy, with 0, and Fay, with no score, get no row.
		Assert.Equal(new[] { "1 Bob 900 5", "2 Dorothy 700 2", "3 Eve 400 3" }, Rows(page));
		// Heights 60, 62 and 63 come from ids ending 0, 2 and 3, so each row shows its own
		// friend's picture.
		Assert.Equal(new[] { 60, 62, 63 }, Pictures(page));
		// Three pictures were fetched, but at most two requests were at the listener at once.
		Assert.Equal(2, mostRunning);
		Assert.Equal("Leaderboards reset in 2 days 5 hours", gui.resetText.GetComponent<GUI3DText>().Text);
	}

	[Fact]
	public void AFailedFetchShowsTheRetryButtonWhichLoadsAgain()
	{
		var gui = Leaderboard(3);
		Server.Down = true;
		OpenLeaderboard();
		Assert.Equal("Could not retrieve leaderboards...", gui.inviteText.Text);
		Assert.True(gui.retryButton.GetComponent<Renderer>().enabled);

		Server.Down = false;
		// After the Server is back, one frame after Retry is enough for the rows to fill.
		gui.retryButton.OnRelease(Vector3.zero);
		Host.Frame(0.05f);
		Assert.Equal(new[] { "1 Bob 900 5", "2 Dorothy 700 2", "3 Eve 400 3" }, Rows(gui.pageSlider.Pages[0]));
		Assert.False(gui.inviteText.gameObject.activeSelf);
		Assert.False(gui.retryButton.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void PageButtonsAndDotsFollowTheSlider()
	{
		// Two rows per page: Bob and Dorothy on page 0 and Eve alone on page 1; Ann has no score
		// here, so she gets no row.
		var gui = Leaderboard(2);
		var slider = gui.pageSlider;
		var next = Scene.Add<GUI3DButton>("Next", b => b.gameObject.AddComponent<LeaderboardPageButton>().PageSlider = slider);
		var previous = Scene.Add<GUI3DButton>("Previous", b =>
		{
			var turn = b.gameObject.AddComponent<LeaderboardPageButton>();
			turn.PageSlider = slider;
			turn.Turn = LeaderboardPageButton.TurnPage.Prev;
		});
		var counter = Scene.Add<LeaderboardPageCounter>("Dots", c => c.PageSlider = slider);
		// The skin the counter gives the dot of the current page.
		var current = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "Current_Page");

		OpenLeaderboard();
		Assert.Equal(new[] { "1 Bob 900 5", "2 Dorothy 700 2" }, Rows(slider.Pages[0]));
		Assert.True(next.GetComponent<Renderer>().enabled);
		Assert.False(previous.GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { true, false }, counter.GetComponentsInChildren<GUI3DObject>().Select(d => d.Skin == current));

		next.OnRelease(Vector3.zero);
		// Turning to page 1 starts its picture download; the test waits for the first row's
		// picture before checking.
		Assert.True(Host.RunUntil(() => ShowsPicture(((LeaderboardScoreItem)slider.Pages[1].Slots[0]).friendImage), 0.05f, 2000));
		Assert.Equal(new[] { "3 Eve 400 3" }, Rows(slider.Pages[1]));
		// On the last page Next is hidden and Previous is shown, the reverse of page 0.
		Assert.False(next.GetComponent<Renderer>().enabled);
		Assert.True(previous.GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { false, true }, counter.GetComponentsInChildren<GUI3DObject>().Select(d => d.Skin == current));
	}

	[Fact]
	public void FriendLoaderShowsAFriendsNameAndPictureAndAStrangersId()
	{
		var loader = Scene.Add<SocialFriendDataLoader>("Friend", l =>
		{
			l.requestDispatcher = Leaderboard(2);
			// The panel is made active, with the leaderboard GUI built under it, before the loader
			// is used.
			panel.SetActive(true);
			l.username = Scene.Add<GUI3DText>("Name");
			l.friendImage = Face(null);
			// Dorothy is cut to four letters plus "...", giving "Doro...".
			l.maxUsernameLen = 4;
		});

		loader.LoadFriend(p + "2002");
		Assert.True(Host.RunUntil(() => ShowsPicture(loader.friendImage), 0.05f, 2000));
		Assert.Equal("Doro...", loader.username.Text);

		// An id that is not a friend shows as the name, and the picture keeps the 8-wide starting
		// texture.
		loader.LoadFriend("9999");
		Assert.Equal("9999", loader.username.Text);
		Assert.Equal(8, loader.friendImage.ImageMaterial.mainTexture.width);
	}

	[Fact]
	public void TheFriendsListIsReusedFor20Seconds()
	{
		var friends = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance;
		friends.RequestFriends();
		// Bob is removed from Facebook only after the first request has fetched the list.
		FacebookHost.Friends.RemoveAt(0);

		// At 19.5 seconds the cached list, which still holds Bob, is reused.
		Host.Frame(19.5f);
		friends.RequestFriends();
		Assert.NotNull(friends.GetFriend(p + "2000"));

		// One more second makes 20.5, past the 20-second limit, so the list is fetched again
		// without Bob, leaving four friends.
		Host.Frame(1f);
		friends.RequestFriends();
		Assert.Null(friends.GetFriend(p + "2000"));
		Assert.Equal(4, friends.GetFriends(false, false).Count);
	}
}
