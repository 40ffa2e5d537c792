using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Found anew on each read, so it tests false once another scene has replaced the menu.
	/// </summary>
	static MenuPage Menu {
		get { return Object.FindObjectOfType<MenuPage>(); }
	}

	static AudioClip LastSound {
		get { return SoundManager.Instance.GetComponent<AudioSource>().lastOneShot; }
	}

	[Fact]
	public void IntroHidesTheBoardPlaysSoundsAndTweensTheMenuIn()
	{
		// showedtimes is static, so the test compares against its value before the start.
		int shown = MenuPage.showedtimes;
		string output = Helpers.Output(() => Helpers.Start(Scenes.Menu));
		MenuPage menu = Menu;
		Assert.False(PopupManager.mee.blurBoard.activeSelf);
		Assert.Same(menu.BtnSound, LastSound);
		Assert.True(MenuBgSound.mee._msound.isPlaying);
		Assert.Contains("AdManager.RunActions Menu 1 0", output);
		Assert.Equal(shown + 1, MenuPage.showedtimes);
		// The intro is staged: at 2.1 seconds the loader is still filling and no element has
		// grown; 1.25 seconds later the first element grows while the fifth waits and the player
		// moves in on z; two more seconds end every stage.
		EngineLoop.Run(2.1f);
		Assert.InRange(menu.loadImage.fillAmount, 0.5f, 0.99f);
		Assert.Equal(0, menu.allElements[0].transform.localScale.x);
		EngineLoop.Run(1.25f);
		Assert.InRange(menu.allElements[0].transform.localScale.x, 0.01f, 0.99f);
		Assert.Equal(0, menu.allElements[4].transform.localScale.x);
		Assert.InRange(menu.Player.transform.position.z, -4, -2);
		EngineLoop.Run(2);
		Assert.Equal(0, menu.loadImage.fillAmount);
		Assert.Equal(1, menu.allElements[4].transform.localScale.x, 3);
		Assert.Equal(0, menu.Player.transform.position.z, 3);
		Assert.Equal(1, Helpers.Alpha("title1"), 3);
		Assert.InRange(menu.SkyBggameObject.transform.localEulerAngles.z, 1, 7);
	}

	[Fact]
	public void SettingsOpenAndCloseByTheirButtonsOnly()
	{
		Helpers.Start(Scenes.Menu);
		EngineLoop.Run(3);
		Scenes.Click("Settings");
		EngineLoop.Run(1);
		AssertSettings(true);
		// A press and release at one point away from the buttons is expected to leave the panel
		// open.
		Scenes.Drag(new Vector3(900, 400, 0), new Vector3(900, 400, 0));
		EngineLoop.Run(1);
		AssertSettings(true);
		Scenes.Click("sttingClose");
		EngineLoop.Run(1);
		AssertSettings(false);
		// Two clicks in a row toggle the panel open and shut again.
		Scenes.Click("Settings");
		Scenes.Click("Settings");
		EngineLoop.Run(1);
		AssertSettings(false);
	}

	static void AssertSettings(bool shown)
	{
		Assert.Equal(shown ? 0.5 : 0, Menu.audioBtn.transform.localScale.x, 3);
		Assert.Equal(shown ? 0.5 : 0, Menu.MgBtn.transform.localScale.y, 3);
		Assert.Equal(shown ? 1 : 0, Helpers.Alpha("audioBtn"), 3);
		Assert.Equal(shown ? 1 : 0, Helpers.Alpha("SettingsPop"), 3);
		Assert.Equal(shown, Menu.settingsPatch.activeSelf);
	}

	[Fact]
	public void MoreGamesOpensTheStoreSearch()
	{
		Helpers.Start(Scenes.Menu);
		Assert.Contains("OpenURL market://search?q=bribevia", Helpers.Output(() => Scenes.Click("MG")));
	}

	[Fact]
	public void PlayFillsTheLoaderThenLoadsCharacterSelect()
	{
		Helpers.Start(Scenes.Menu);
		MenuPage.isSinglePlayer = false;
		missionsScript.missionsEnabled = true;
		SoundManager.Instance.GetComponent<AudioSource>().lastOneShot = null;
		Scenes.Click("PlayButton");
		Assert.True(MenuPage.isSinglePlayer);
		Assert.False(missionsScript.missionsEnabled);
		Assert.Same(Menu.BtnSound, LastSound);
		// The loader is already filling on the click frame and full by 0.4 seconds, yet
		// CharacterSelect loads only after a further 0.5.
		Assert.InRange(Menu.loadImage.fillAmount, 0.2f, 0.8f);
		EngineLoop.Run(0.4f);
		Assert.Equal(1, Menu.loadImage.fillAmount, 3);
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		EngineLoop.Run(0.5f);
		Assert.Equal("CharacterSelect", Application.loadedLevelName);
	}

	[Fact]
	public void TiltRollsTheCameraOnlyInsideItsRange()
	{
		Helpers.Start(Scenes.Menu);
		Menu.Myangle = 0.1f;
		EngineLoop.Frame();
		Assert.Equal(0.5, Menu.transform.eulerAngles.z, 3);
		Assert.Equal(180, Menu.transform.eulerAngles.y, 3);
		// A tilt of 0.3 lies outside the accepted range, so the roll keeps the 0.5 degrees set by
		// the tilt of 0.1.
		Menu.Myangle = 0.3f;
		EngineLoop.Frame();
		Assert.Equal(0.5, Menu.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void MenuAsksForABanner()
	{
		Assert.Contains("GoogleMobileAdsDemoScript.RequestBanner", Helpers.Output(() => Helpers.Start(Scenes.Menu)));
	}

	[Fact]
	public void MenuMusicKeepsPlayingIntoTheStore()
	{
		Helpers.Start(Scenes.Menu);
		AudioSource music = MenuBgSound.mee._msound;
		Application.LoadLevel(Scenes.Store);
		Assert.False(Menu);
		Assert.True(music);
		Assert.True(music.isPlaying);
	}
}
