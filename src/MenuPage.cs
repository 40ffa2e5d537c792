/*
 * Runs the main menu scene. Awake slides the player model to z 0 and, after 2 seconds, drains
 * loadImage from full to empty over half a second; an update value of exactly 1 triggers the
 * staggered button entrance and the title effects. Update handles taps by raycasting from the main
 * camera and acting on the hit object's name. Settings toggles a panel through the static
 * showSettings flag, and PlayButton refills loadImage and moves to character select one second
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class MenuPage : MonoBehaviour {
	public GameObject title,Player,Gplus,FBShare,Settings,SettingsPop,SettingsClose,audioBtn,MgBtn,Lboard,Achievments,playBtn;
	public GameObject Mg;
	public AudioClip Menu_BG;
	private AsyncOperation op;
	public static int showedtimes;
	public GameObject title1,bg1; 
	public GameObject [] allElements;
	public GameObject SkyBggameObject,settingsPatch;
	private RaycastHit hit = new RaycastHit();
	private Ray ray = new Ray();
	private static bool showSettings;
	public AudioClip BtnSound;
	public static bool isSinglePlayer=true;
	public float Myangle;
	public Text Mytext;
	public Image loadImage;
	public GUIStyle buyProSkin;
	private float _dealy=1;

	void Awake()
	{
		// This is static, so it counts menu wakes across scene loads.
		showedtimes++;

		// The blur board is hidden only when a PopupManager exists; the other singletons used
		// below must already be set.
		if (PopupManager.mee) {
			PopupManager.mee.blurBoard.SetActive (false);
		}
		iTween.MoveTo(this.Player.gameObject, iTween.Hash("z", 0, "time", 5, "delay",0));
		iTween.ValueTo(gameObject, iTween.Hash("from",1, "to", 0, "delay",2,"time",0.5f,"easetype", iTween.EaseType.linear, "onupdate", "RotateAmountNew"));
		SoundManager.Instance.PlayAudioClip(BtnSound,0.6f);
		MenuBgSound.mee.PlaySound ();
		AdManager.instance.RunActions (AdManager.PageType.Menu, 1, 0);
	}

	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		enabled = true;
	}
	void animateAllButtons()
	{
		// Hides the settings panel and both settings buttons at once (time 0) and clears
		// showSettings, so the menu opens with settings closed.
		iTween.FadeTo (settingsPatch.gameObject, iTween.Hash ("a", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
		iTween.FadeTo (SettingsPop.gameObject, iTween.Hash ("alpha", 0, "time", 0, "delay", 0));
		settingsPatch.SetActive (false);
		showSettings = false;
		iTween.FadeTo(audioBtn.gameObject, iTween.Hash("alpha", 0, "time",0 ,"delay",0));
		iTween.FadeTo(MgBtn.gameObject, iTween.Hash("alpha", 0, "time",0 ,"delay",0));

		iTween.ScaleTo(audioBtn, iTween.Hash("x", 0, "y", 0,"z",1, "time", 0.5f));
		iTween.ScaleTo(MgBtn, iTween.Hash("x", 0, "y", 0,"z",1, "time", 0.5f));
		
		// Each element grows in from zero, 0.15 seconds after the previous one: with _dealy
		// starting at 1, the delays are 1.15, 1.3, 1.45 and so on. The first null entry ends the
		// method, so later elements get no animation, and _dealy carries over between calls.
		foreach (var item in allElements) {
			if(!item) return;
			_dealy+=0.15f;
			iTween.ScaleFrom(item, iTween.Hash("x", 0, "y", 0,"z",0, "time", 1,"delay",_dealy));
		}

	}
	void titleEffect()
	{

		// The sky rocks to z 7 and back on a 4-second leg, and the title fades in over 2 seconds
		// after a 1-second wait.
		iTween.RotateTo(SkyBggameObject, iTween.Hash("z", 7, "time", 4, "looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear,"islocal",true));
		iTween.FadeFrom(title1.gameObject, iTween.Hash("a", 0, "time", 2, "delay", 1,"easetype","easeincubic"));
	}
	void show(bool boo)
	{
		if (boo) {
			iTween.FadeTo(audioBtn.gameObject, iTween.Hash("alpha", 1, "time", 0.5f));
			iTween.FadeTo(MgBtn.gameObject, iTween.Hash("alpha", 1, "time", 0.5f));
			
			iTween.ScaleTo(audioBtn, iTween.Hash("x", 0.5f, "y", 0.5f,"z",1, "time", 1));
			iTween.ScaleTo(MgBtn, iTween.Hash("x", 0.5f, "y", 0.5f,"z",1, "time", 1));
			
			// Snaps the panel to y -0.34 before fading it in.
			iTween.MoveTo (SettingsPop.gameObject, iTween.Hash ("y", -0.34f, "time", 0, "delay", 0));
			iTween.FadeTo (SettingsPop.gameObject, iTween.Hash ("alpha", 1, "time", 0.5f));
			iTween.FadeTo (settingsPatch.gameObject, iTween.Hash ("a", 1, "time", 1, "delay", 0, "easetype", "easeincubic"));
			settingsPatch.SetActive (true);
		} else {
			iTween.FadeTo(audioBtn.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
			iTween.FadeTo(MgBtn.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
			
			iTween.ScaleTo(audioBtn, iTween.Hash("x", 0, "y", 0,"z",1, "time", 0.5f));
			iTween.ScaleTo(MgBtn, iTween.Hash("x", 0, "y", 0,"z",1, "time", 0.5f));
			
			iTween.FadeTo (SettingsPop.gameObject, iTween.Hash ("alpha", 0, "time", 0.5f));
			iTween.FadeTo (settingsPatch.gameObject, iTween.Hash ("a", 0, "time", 1, "delay", 0, "easetype", "easeincubic"));
			settingsPatch.SetActive (false);
		}
	}
	IEnumerator PlayAudio()
	{
		yield return new WaitForSeconds(1.5f);
		GetComponent<AudioSource>().Play();
	}
	void Update() {
		
		// The tilt is applied only while Myangle is within ±0.2, which gives a z angle of at most
		// 1 degree either way.
		if (Myangle>=-0.2 && Myangle<=0.2)
			transform.eulerAngles = new Vector3(-26.742f,180f,Myangle*5f);

		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only the first object hit is checked, by its name, so renaming these scene objects
			// stops their buttons from responding.
			if (Physics.Raycast (ray, out hit)) {
				if(hit.transform.name == "Settings")
				{
					SoundManager.Instance.PlayAudioClip(BtnSound,0.6f);
					// The static flag survives scene loads, which is why animateAllButtons resets
					// it on entry.
					if(!showSettings)
					{
						show(true);
						showSettings = true;
					}
					else
					{
						show(false);
						showSettings = false;
					}
				}
				print("hit on "+hit.transform.name);
				if(hit.transform.name == "sttingClose")
				{
					SoundManager.Instance.PlayAudioClip(BtnSound,0.6f);
					show(false);
					showSettings = false;
				}
				if(hit.transform.name == "MG")
				{
					Application.OpenURL("market://search?q=bribevia");
				}
				if(hit.transform.name == "PlayButton")
				{
					Debug.Log("sel----");
					SoundManager.Instance.PlayAudioClip(BtnSound,0.6f);
					isSinglePlayer = true;
					missionsScript.missionsEnabled = false ;
					// The half-second refill finishes before the one-second Invoke switches to
					// character select.
					iTween.ValueTo(gameObject, iTween.Hash("from",0, "to", 1, "time",0.5f,"easetype", iTween.EaseType.linear, "onupdate", "RotateAmount"));
					Invoke ("_gotoCharSel",1f);
				}
			}
		}
		
		
	}
	void RotateAmountNew(float currentVal)
	{
		loadImage.fillAmount = currentVal;
		// Because this is an exact equality test, the entrance animations start only if the tween
		// reports precisely 1.
		if (currentVal==1) {
			animateAllButtons();
			titleEffect();
		}
		
	}
	void RotateAmount(float currentVal)
	{
		loadImage.fillAmount = currentVal;
	}
	void _gotoCharSel()
	{
		Debug.Log("sel");
		
		BalaMultiManager.mee.gotoCharSel();
	}
	void _gotogameMode()
	{
		BalaMultiManager.mee.gotoGameMode();
	}
}
