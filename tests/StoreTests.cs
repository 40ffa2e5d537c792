/*
 * Starts the Store scene with empty PlayerPrefs, so coins and keys begin at zero. Checks defaults,
 * the touch area, one-time rewards, swipes, list dragging and purchases by product ID.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	static int Coins {
		get { return PlayerPrefs.GetInt(GameEnums.Coins); }
	}

	[Fact]
	public void StoreSetsMissingDefaultsSizesTheTouchAreaAndHidesPopups()
	{
		Helpers.Start(Scenes.Store);
		// An existing ShareDone value is set before the next frame, to show that defaults fill
		// only missing keys.
		PlayerPrefs.SetInt("ShareDone", 1);
		PopupManager.mee.popups[0].SetActive(true);
		PopupManager.mee.blurBoard.SetActive(true);
		EngineLoop.Frame();
		Assert.True(PlayerPrefs.HasKey(GameEnums.TotalUnlockedChars));
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars));
		Assert.Equal(1, PlayerPrefs.GetInt("ShareDone"));
		Assert.True(PlayerPrefs.HasKey("ShareDone2"));
		Rect inset = Scenes.Find("Touch_tex").GetComponent<GUITexture>().pixelInset;
		Assert.Equal(new Rect(-Screen.width / 2f, -Screen.height / 2.5f, Screen.width, Screen.height / 1.4f), inset);
		Assert.False(PopupManager.mee.popups[0].activeSelf);
		Assert.False(PopupManager.mee.blurBoard.activeSelf);
	}

	[Fact]
	public void RecommendShareAndInvitePayOnlyOnce()
	{
		Helpers.Start(Scenes.Store);
		// Recommend pays 2000 once; the Share reward lands two seconds after the post, 2000 + 2000
		// = 4000, and the first invite adds 5000 to reach 9000; repeats pay nothing.
		Scenes.Click("Recommend");
		Scenes.Click("Recommend");
		Assert.Equal(2000, Coins);
		string post = Helpers.Output(() => Scenes.Click("Share"));
		Assert.Contains("FB.Feed " + MainMenu.GAME_NAME + ": " + MainMenu.GAME_CAPTION + " " + MainMenu.GAME_URL + " " + MainMenu.GAME_ICON_URL, post);
		Assert.Equal(2000, Coins);
		EngineLoop.Run(2);
		Assert.Equal(4000, Coins);
		Scenes.Click("Share");
		Scenes.Click("invite");
		EngineLoop.Run(2);
		Assert.Equal(9000, Coins);
		Scenes.Click("invite");
		EngineLoop.Run(2);
		Assert.Equal(9000, Coins);
	}

	[Fact]
	public void SwipesStepTheIndexWithinItsRangeOnTheStorePageOnly()
	{
		Helpers.Start(Scenes.Store);
		Vector3 low = new Vector3(512, 200, 0);
		Vector3 high = new Vector3(512, 600, 0);
		// Five upward swipes stop the static index at 4, a mostly sideways drag leaves it alone,
		// and five downward swipes stop it at 0.
		for (int i = 0; i < 5; i++) {
			Scenes.Drag(low, high);
		}
		Assert.Equal(4, storeTween.index);
		Scenes.Drag(new Vector3(200, 400, 0), new Vector3(800, 450, 0));
		Assert.Equal(4, storeTween.index);
		for (int i = 0; i < 5; i++) {
			Scenes.Drag(high, low);
		}
		Assert.Equal(0, storeTween.index);
		Application.LoadLevel(Scenes.Menu);
		// Outside the Store scene, a new storeTween is expected to ignore swipes.
		new GameObject().AddComponent<storeTween>();
		Scenes.Drag(low, high);
		Assert.Equal(0, storeTween.index);
	}

	[Fact]
	public void ListFollowsDragsInsideTheTouchAreaWithinItsBounds()
	{
		Helpers.Start(Scenes.Store);
		Transform list = Scenes.Find("StoreItems").transform;
		// A 100-pixel drag moves the list to 2.5, a long hold pushes it to 6.5 and release settles
		// it at 5.5; the downward hold reaches -6.5 and settles at -5.7. A drag at x 900 is
		// outside the touch area and moves nothing.
		Scenes.Drag(new Vector3(512, 300, 0), new Vector3(512, 400, 0));
		Assert.Equal(2.5f, list.position.y);
		Helpers.Hold(300, 400, 1);
		Assert.Equal(6.5f, list.position.y);
		Helpers.Release();
		Assert.Equal(5.5f, list.position.y);
		Helpers.Hold(400, 300, 4);
		Assert.Equal(-6.5f, list.position.y);
		Helpers.Release();
		Assert.Equal(-5.7f, list.position.y);
		Scenes.Drag(new Vector3(900, 700, 0), new Vector3(900, 760, 0));
		Assert.Equal(-5.7f, list.position.y);
	}

	[Fact]
	public void PurchasesAddTheirCoinsOrKeysAndSaySo()
	{
		Helpers.Start(Scenes.Store);
		GameObject store = Scenes.Find("Store");
		// Messages reach the Store object by name; the megapack adds 75000 coins, the minikeypack
		// 25 keys, and an unknown ID changes neither.
		store.SendMessage("checkWithProductId", "com.lanlelio.runrun3.megapack");
		Assert.Equal(75000, Coins);
		Assert.Equal("Added 75000 Coins Successfully", AlertPopUp.mee.AlertTxt.text);
		Assert.True(AlertPopUp.mee.storeAlertPop.activeSelf);
		store.SendMessage("checkWithProductId", "com.lanlelio.runrun3.minikeypack");
		Assert.Equal(25, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Equal("Added 25 Keys Successfully", AlertPopUp.mee.AlertTxt.text);
		store.SendMessage("checkWithProductId", "com.example.unknown");
		Assert.Equal(75000, Coins);
		Assert.Equal(25, PlayerPrefs.GetInt(GameEnums.Keys));
	}

	[Fact]
	public void InviteDialogPaysOnlyTheFirstTime()
	{
		Helpers.Start(Scenes.Store);
		// friendsInvited is static, so it is reset; the first completed dialog pays 5000 and the
		// second pays nothing.
		storeTween.friendsInvited = false;
		Scenes.Find("Store").SendMessage("dialogCompletedWithUrlEvent", "101&102");
		Assert.Equal(5000, Coins);
		Scenes.Find("Store").SendMessage("dialogCompletedWithUrlEvent", "103");
		Assert.Equal(5000, Coins);
	}
}
