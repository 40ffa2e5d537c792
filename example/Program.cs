// The start: does the host's part, which Unity's editor and player do for the game's scripts. It builds the
// kept managers and each scene's objects in code, wires their inspector fields, runs frames and feeds the
// mouse, taking the words of its command line in order (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the scene names, the builders registered under them for Application.LoadLevel, and the
/// input and printing helpers that Main calls.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name is a key of EngineLoop.scenes once Boot has run; loading a name with no builder
	/// destroys the old scene and builds nothing.
	/// </summary>
	public const string Menu = "MenuPage";
	public const string Store = "StorePage";
	public const string Game = "Game";

	/// <summary>
	/// Clears what an earlier run left, registers the scenes, builds the managers that outlive scene loads
	/// and runs a frame, so that they have started before a scene needs them.
	/// </summary>
	public static void Boot()
	{
		foreach (GameObject old in Object.FindObjectsOfType<GameObject>(true)) {
			Object.Destroy(old);
		}
		// LoadLevel runs these builders with script wakeups held back, then wakes every new script
		// once the builder returns.
		EngineLoop.scenes[Menu] = BuildMenu;
		EngineLoop.scenes[Store] = BuildStore;
		EngineLoop.scenes[Game] = BuildGame;
		GameObject music = new GameObject("MenuBgSound");
		// The left side is evaluated first, so MenuBgSound is added and woken, with _msound still
		// null in its Awake, before the AudioSource is assigned.
		music.AddComponent<MenuBgSound>()._msound = music.AddComponent<AudioSource>();
		Kept("SoundManager").AddComponent<SoundManager>();
		// PopupManager's Awake has already run when its fields are filled in; that works because
		// Awake only stores mee.
		PopupManager popups = Kept("PopupManager").AddComponent<PopupManager>();
		popups.blurBoard = Child(popups.gameObject, "BlurBoard");
		popups.popups = new[] { Child(popups.gameObject, "Popup") };
		Kept("BalaMultiManager").AddComponent<BalaMultiManager>();
		Kept("AdManager").AddComponent<AdManager>();
		// After this frame Time.time is one frameTime, 0.02 s with the defaults, and every script
		// alive so far has had Start.
		EngineLoop.Frame();
	}

	/// <summary>
	/// DontDestroy wakes as it is added and marks the object kept, so EngineLoop.Load leaves it
	/// when destroying the previous scene's root objects.
	/// </summary>
	static GameObject Kept(string name)
	{
		GameObject kept = new GameObject(name);
		kept.AddComponent<DontDestroy>();
		return kept;
	}

	/// <summary>
	/// A visible object at screen position (x, y) and of that size.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float width = 1, float height = 1)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		// Scale doubles as on-screen size, which Collider.Holds reads as the width and height of
		// the hit box.
		made.transform.localScale = new Vector3(width, height, 1);
		made.AddComponent<Renderer>();
		return made;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = Make(name);
		// Assigning parent keeps the zero localPosition, so the child sits exactly at its parent's
		// world position and moves with it.
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Button(string name, float x, float y)
	{
		// A 160 by 80 hit box: a press counts within 80 pixels left or right and 40 up or down of
		// (x, y).
		GameObject button = Make(name, x, y, 160, 80);
		button.AddComponent<Collider>();
		return button;
	}

	/// <summary>
	/// Runs while EngineLoop.loading is set, so fields wired here are in place before these
	/// scripts' Awake, as inspector values would be.
	/// </summary>
	static void BuildMenu()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		MenuPage menu = camera.AddComponent<MenuPage>();
		menu.Player = Make("Player");
		menu.Player.transform.position = new Vector3(0, 0, -10);
		menu.Settings = Button("Settings", 100, 700);
		menu.SettingsClose = Button("sttingClose", 300, 700);
		menu.Mg = Button("MG", 500, 700);
		menu.playBtn = Button("PlayButton", 512, 200);
		menu.SettingsPop = Make("SettingsPop");
		menu.audioBtn = Make("audioBtn");
		menu.MgBtn = Make("MgBtn");
		menu.settingsPatch = Make("settingsPatch");
		menu.title = Make("title");
		menu.title1 = Make("title1");
		menu.bg1 = Make("bg1");
		menu.SkyBggameObject = Make("SkyBg");
		menu.Gplus = Make("Gplus");
		menu.FBShare = Make("FBShare");
		menu.Lboard = Make("Lboard");
		menu.Achievments = Make("Achievments");
		menu.allElements = new[] { menu.title, menu.Gplus, menu.FBShare, menu.Lboard, menu.Achievments };
		menu.Menu_BG = new AudioClip("Menu_BG");
		menu.BtnSound = new AudioClip("BtnSound");
		menu.Mytext = Make("Mytext").AddComponent<Text>();
		menu.loadImage = Make("loadImage").AddComponent<Image>();
		menu.buyProSkin = new GUIStyle();
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<GoogleMobileAdsDemoScript>();
		new GameObject("LoadAndLOad").AddComponent<LoadAndLOad>().Tfuu = ads;
		// The Facebook layer's button and friends popup are kept with its MainMenu.
		MainMenu main = new GameObject("MainMenu").AddComponent<MainMenu>();
		GameObject messages = Child(main.gameObject, "FBMessageButton");
		messages.AddComponent<Text>();
		messages.AddComponent<FBMessageButton>();
		main.LifeObjectID = "key";
		main.DummyTex = new Texture2D("DummyTex");
		main.FriendsListPopup = Child(main.gameObject, "FriendsListPopup");
		main.ScrollAreas = new[] { Child(main.FriendsListPopup, "InviteArea"), Child(main.FriendsListPopup, "AskArea") };
		// Objects made while this is set stay out of EngineLoop.objects, never wake and can't be
		// found by name, so they serve as templates for Instantiate.
		EngineLoop.buildingAssets = true;
		main.FriendPrefab = Make("FriendRow");
		main.FriendPrefab.AddComponent<GetImage>();
		main.FriendRequestPrefab = Make("RequestRow");
		Request request = main.FriendRequestPrefab.AddComponent<Request>();
		request.NameText = Child(main.FriendRequestPrefab, "Name").AddComponent<Text>();
		request.InfoText = Child(main.FriendRequestPrefab, "Info").AddComponent<Text>();
		request.ProfilePic = Child(main.FriendRequestPrefab, "Picture").GetComponent<Renderer>();
		main.RequestListPopupPrefab = Make("RequestPopup");
		TabSelector tabs = main.RequestListPopupPrefab.AddComponent<TabSelector>();
		tabs.ScrollAreas = new[] { Child(main.RequestListPopupPrefab, "AskedTab"), Child(main.RequestListPopupPrefab, "GivenTab") };
		// Cleared before returning, or every later object, the next scene's too, would be made
		// outside the scene.
		EngineLoop.buildingAssets = false;
	}

	static void BuildStore()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		new GameObject("Store").AddComponent<storeTween>();
		Make("Touch_tex", 0.5f, 0.5f).AddComponent<GUITexture>();
		new GameObject("StoreList").AddComponent<store_tweener>().TargetObject = Make("StoreItems");
		Button("Recommend", 100, 700);
		Button("Share", 300, 700);
		Button("invite", 500, 700);
		Button("BuyBtn", 700, 700);
		AlertPopUp alert = new GameObject("AlertPopUp").AddComponent<AlertPopUp>();
		alert.storeAlertPop = Make("StoreAlertPop");
		alert.AlertTxt = Child(alert.storeAlertPop, "AlertTxt").AddComponent<Text>();
		alert.storeAlertPop.SetActive(false);
	}

	static void BuildGame()
	{
		GameObject camera = Make("Camera", 0, 8, 1, 1);
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>().target = Make("Player").transform;
		// The death word calls OnDeath on this callanim; show prints DeathMenu's last trigger
		// through its Animator.
		new GameObject("callanim").AddComponent<callanim>().DeathMenu = Make("DeathMenu").AddComponent<Animator>();
	}

	/// <summary>
	/// Presses at one screen point, moves to the other over ten frames and releases.
	/// </summary>
	public static void Drag(Vector3 from, Vector3 to)
	{
		// Eleven held frames, steps 0 to 10: the first is the button-down frame, and from y 284 to
		// 484 the mouse passes 284, 304 and on to 484.
		Input.mouseHeld = true;
		for (int step = 0; step <= 10; step++) {
			Input.mousePosition = Vector3.Lerp(from, to, step / 10f);
			EngineLoop.Frame();
		}
		Input.mouseHeld = false;
		EngineLoop.Frame();
	}

	public static void Click(string name)
	{
		// GameObject.Find sees only active objects, so an inactive or unknown name throws here;
		// the press lands on the object's centre.
		Vector3 at = GameObject.Find(name).transform.position;
		Drag(at, at);
	}

	/// <summary>
	/// The first object of that name, active or not.
	/// </summary>
	public static GameObject Find(string name)
	{
		// First throws InvalidOperationException when no scene object has that name; prefabs are
		// never searched.
		return Object.FindObjectsOfType<GameObject>(true).First(found => found.name == name);
	}

	public static void Show(GameObject shown, string indent)
	{
		string state = indent + shown.name + ": active " + shown.activeSelf + ", position " + shown.transform.position + ", rotation " + shown.transform.eulerAngles + ", scale " + shown.transform.localScale;
		Renderer renderer = shown.GetComponent<Renderer>();
		if (renderer) {
			state += ", alpha " + renderer.material.color.a + (renderer.material.mainTexture ? ", texture " + renderer.material.mainTexture : "");
		}
		Text text = shown.GetComponent<Text>();
		Image image = shown.GetComponent<Image>();
		Animator animator = shown.GetComponent<Animator>();
		AudioSource audio = shown.GetComponent<AudioSource>();
		state += (text ? ", text " + text.text : "") + (image ? ", fill " + image.fillAmount : "") + (animator ? ", trigger " + animator.trigger : "") + (audio ? ", playing " + audio.isPlaying : "");
		Console.WriteLine(state);
		foreach (Transform child in shown.transform) {
			Show(child.gameObject, indent + "  ");
		}
	}
}

public static class Program
{
	/// <summary>
	/// Words are read left to right; click, drag, wait and show consume the next word, and an
	/// unknown word ends the run without the closing summary.
	/// </summary>
	public static void Main(string[] words)
	{
		Scenes.Boot();
		for (int i = 0; i < words.Length; i++) {
			switch (words[i]) {
			case "menu":
				Application.LoadLevel(Scenes.Menu);
				break;
			case "store":
				Application.LoadLevel(Scenes.Store);
				break;
			case "game":
				Application.LoadLevel(Scenes.Game);
				break;
			case "click":
				Scenes.Click(words[++i]);
				break;
			case "drag":
				// up gives 1, a drag at x 512 from y 284 to 484; any other word gives -1, from 484
				// to 284.
				float direction = words[++i] == "up" ? 1 : -1;
				Scenes.Drag(new Vector3(512, 384 - 100 * direction, 0), new Vector3(512, 384 + 100 * direction, 0));
				break;
			case "wait":
				// Invariant culture so 1.5 parses with a dot in any locale; Run rounds to whole
				// frames, 1.5 giving 75 frames of 0.02 s.
				EngineLoop.Run(float.Parse(words[++i], CultureInfo.InvariantCulture));
				break;
			case "friends":
				MainMenu.Instance.OpenPopup();
				break;
			case "requests":
				MainMenu.Instance.ShowRequests();
				break;
			case "death":
				// FindObjectOfType skips inactive objects, so without a loaded game scene this
				// finds null and the call throws.
				Object.FindObjectOfType<callanim>().OnDeath();
				break;
			case "show":
				Scenes.Show(Scenes.Find(words[++i]), "");
				break;
			default:
				Console.WriteLine("Unknown word: " + words[i]);
				return;
			}
		}
		// Prints the last loaded scene name, then every PlayerPrefs entry, in key order since the
		// stub keeps them sorted.
		Console.WriteLine("Level " + Application.loadedLevelName);
		foreach (var pref in PlayerPrefs.values) {
			Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
		}
	}
}
