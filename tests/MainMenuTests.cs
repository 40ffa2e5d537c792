/*
 * Starts the Menu, Game and Store scenes, logged in to the sample Graph file or not, and checks
 * the kept MainMenu: request counts, the friends popup's rows and lists, selection, shown
 * requests, look-ups and paused time while sharing. Many MainMenu members are static and outlive a
 * test, so tests reset the flags they rely on and compare event counters with values read first.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MainMenuTests
{
	/// <summary>
	/// These count over the whole run, because the handlers are added once per type; tests compare
	/// against a value read before acting.
	/// </summary>
	static int popups;
	static int requestPopups;

	static MainMenuTests()
	{
		MainMenu.PopupEvent += () => popups++;
		MainMenu.RequestPopupEvent += () => requestPopups++;
	}

	[Fact]
	public void InstanceIsMadeKeptAndCountsRequestsLessTheRemoved()
	{
		Helpers.Start(Scenes.Game, loggedIn: true);
		MainMenu menu = MainMenu.Instance;
		Assert.True(menu.GetComponent<DontDestroy>());
		Application.LoadLevel(Scenes.Store);
		Assert.True(menu);
		Assert.Same(menu, MainMenu.Instance);
		// Four requests come from the sample Graph file; each removed ID lowers the count, so 4 -
		// 2 = 2.
		Assert.Equal(4, menu.NoOfRequests);
		MainMenu.RemovedRequestIDS.Add("request-1");
		MainMenu.RemovedRequestIDS.Add("request-3");
		Assert.Equal(2, menu.NoOfRequests);
	}

	[Fact]
	public void WakingMenuLogsInOnlyWithAGraphFile()
	{
		// Username is static, so it is cleared first to make the null check hold for this start
		// alone.
		GameStateManager.Username = null;
		Helpers.Start(Scenes.Menu);
		Assert.False(FB.IsLoggedIn);
		Assert.Null(GameStateManager.Username);
		Assert.Equal(0, MainMenu.Instance.NoOfRequests);
		Helpers.Start(Scenes.Menu, loggedIn: true);
		Assert.Equal("Robin", GameStateManager.Username);
		Assert.Equal(4, MainMenu.Instance.NoOfRequests);
		// The static flag is cleared so OpenPopup fills the friend lists again from the sample
		// file.
		MainMenu.IsInstantiatedFriendsListPopup = false;
		MainMenu.Instance.OpenPopup(true);
		Assert.Equal(3, MainMenu.PlayingFriends.Count);
		Assert.Equal(3, MainMenu.InvitableFriends.Count);
	}

	[Fact]
	public void FriendsPopupBuildsItsRowsOnceAndRaisesItsEvent()
	{
		int raised = popups;
		Helpers.Start(Scenes.Menu, loggedIn: true);
		MainMenu.IsInstantiatedFriendsListPopup = false;
		MainMenu.Instance.OpenPopup();
		EngineLoop.Frame();
		Transform[] invites = Helpers.Rows("InviteArea");
		Transform[] asks = Helpers.Rows("AskArea");
		// Invite rows hold the three invitable friends, then the three playing ones (index 3 has
		// ID 101); ask rows hold only the playing friends.
		Assert.Equal(6, invites.Length);
		Assert.Equal(3, asks.Length);
		// Rows fill two columns, x = -2.5 * (i % 2) and y = -0.8 * (i / 2) at z 5: row 5 gives
		// (-2.5, -1.6, 5), row 2 gives (0, -0.8, 5).
		Assert.Equal("(-2.5, 0, 5)", invites[1].localPosition.ToString());
		Assert.Equal("(0, -0.8, 5)", invites[2].localPosition.ToString());
		Assert.Equal("(-2.5, -1.6, 5)", invites[5].localPosition.ToString());
		Assert.Equal("(0, -0.8, 5)", asks[2].localPosition.ToString());
		Assert.Equal("invite-1", invites[0].GetComponent<GetImage>().ID);
		Assert.Equal("101", invites[3].GetComponent<GetImage>().ID);
		Assert.Same(MainMenu.friendImages["102"], asks[1].GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(raised + 1, popups);
		// Reopening is expected to empty the chosen invitation IDs and raise the event again
		// without adding rows.
		MainMenu.InvitionIds.Add("invite-1");
		MainMenu.Instance.OpenPopup();
		Assert.Equal(6, Helpers.Rows("InviteArea").Length);
		Assert.Empty(MainMenu.InvitionIds);
		Assert.Equal(raised + 2, popups);
		// A round trip through the Store scene is expected to leave one MainMenu, its lists and
		// its rows.
		Application.LoadLevel(Scenes.Store);
		Application.LoadLevel(Scenes.Menu);
		Assert.Single(Object.FindObjectsOfType<MainMenu>());
		Assert.Equal(3, MainMenu.PlayingFriends.Count);
		Assert.Equal(6, Helpers.Rows("InviteArea").Length);
		Helpers.Start(Scenes.Menu, loggedIn: true);
		MainMenu.IsInstantiatedFriendsListPopup = false;
		MainMenu.Instance.OpenPopup(true);
		Assert.Equal(6, Helpers.Rows("InviteArea").Length);
		Assert.Equal(raised + 2, popups);
	}

	[Fact]
	public void FriendsPopupWaitsForTheListsWhenAskedToOnLogIn()
	{
		Helpers.Start(Scenes.Menu);
		// The private static friends field is nulled by reflection so no list is ready, and with
		// FB_GRAPH unset nothing can log in to supply one.
		typeof(MainMenu).GetField("friends", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MainMenu.IsInstantiatedFriendsListPopup = false;
		MainMenu.OpenPopupOnLoggedIn = true;
		MainMenu.Instance.OpenPopup();
		EngineLoop.Run(1.1f);
		Assert.Empty(Helpers.Rows("InviteArea"));
		// Setting FB_GRAPH makes FB.IsLoggedIn true; the private SetInit is then called directly,
		// after which the waiting popup should build its rows.
		Environment.SetEnvironmentVariable("FB_GRAPH", Helpers.Graph);
		typeof(MainMenu).GetMethod("SetInit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainMenu.Instance, null);
		EngineLoop.Run(1.1f);
		Assert.Equal(6, Helpers.Rows("InviteArea").Length);
		Assert.False(MainMenu.OpenPopupOnLoggedIn);
	}

	[Fact]
	public void SelectingAllMarksEveryRowAndCollectsItsId()
	{
		Helpers.Start(Scenes.Menu, loggedIn: true);
		MainMenu.IsInstantiatedFriendsListPopup = false;
		MainMenu.Instance.OpenPopup(true);
		GetImage[] rows = Object.FindObjectsOfType<GetImage>();
		// One row is deselected first, so the check proves MakeListSelected sets every row.
		rows[0].IsSelected = false;
		MainMenu.Instance.MakeListSelected();
		Assert.All(rows, row => Assert.True(row.IsSelected));
		Assert.Equal(new[] { "invite-1", "invite-2", "invite-3" }, MainMenu.InvitionIds);
		Assert.Equal(new[] { "101", "102", "103" }, MainMenu.AskLifeIds);
	}

	[Fact]
	public void RequestsAreCountedAndShownByKind()
	{
		int raised = requestPopups;
		Helpers.Start(Scenes.Menu, loggedIn: true);
		Text messages = Scenes.Find("FBMessageButton").GetComponent<Text>();
		Assert.Equal("4", messages.text);
		MainMenu.RemovedRequestIDS.Add("request-1");
		MainMenu.Instance.RefreshRequests();
		Assert.Equal("3", messages.text);
		// A picture is stored under ID 102 beforehand so the asked row can be checked to use that
		// texture.
		Texture picture = new Texture2D("picture");
		MainMenu.friendImages["102"] = picture;
		MainMenu.Instance.ShowRequests();
		Transform[] asked = Helpers.Rows("AskedTab");
		Transform[] given = Helpers.Rows("GivenTab");
		Request ask = Assert.Single(asked).GetComponent<Request>();
		Assert.Same(asked[0], ask.NameText.transform.parent);
		Assert.Equal("Alexandrin", ask.NameText.text);
		Assert.Equal("Asked for key", ask.InfoText.text);
		Assert.Same(picture, ask.ProfilePic.material.mainTexture);
		Assert.Equal("Gave you a key", Assert.Single(given).GetComponent<Request>().InfoText.text);
		Assert.Equal(new[] { "102" }, MainMenu.SendLifeIds);
		Assert.Equal(new[] { "request-3" }, MainMenu.AcceptRequestIds);
		Assert.Equal(raised + 1, requestPopups);
	}

	[Fact]
	public void LookUpsFallBackForUnknownIds()
	{
		Helpers.Start(Scenes.Menu, loggedIn: true);
		MainMenu menu = MainMenu.Instance;
		MainMenu.IsInstantiatedFriendsListPopup = false;
		menu.OpenPopup(true);
		EngineLoop.Frame();
		Assert.Equal("Sam", menu.GetPlayerName("101"));
		Assert.Equal("Player", menu.GetPlayerName("unknown"));
		// A known ID gives a texture named after its picture address in the sample file; an
		// unknown ID gives DummyTex.
		Assert.Equal("https://example.com/pictures/101.jpg", menu.GetProfilePic("101").name);
		Assert.Same(menu.DummyTex, menu.GetProfilePic("unknown"));
		MainMenu.FriendPictureCallback(menu.DummyTex);
		Assert.Same(menu.DummyTex, GameStateManager.FriendTexture);
	}

	[Fact]
	public void GameTimeStopsWhileTheShareDialogIsUp()
	{
		Helpers.Start(Scenes.Menu, loggedIn: true);
		Application.LoadLevel(Scenes.Store);
		// The press runs FB.Feed, which calls the hide handler with false; its FeedDialog calls it
		// with true on the next frame, so time should stop after the press and run after the
		// release.
		Input.mousePosition = GameObject.Find("Share").transform.position;
		Input.mouseHeld = true;
		EngineLoop.Frame();
		Assert.Equal(0, Time.timeScale);
		Helpers.Release();
		Assert.Equal(1, Time.timeScale);
	}
}
