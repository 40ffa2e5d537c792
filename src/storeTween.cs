/*
 * Drives a store screen: Start seeds reward flags in PlayerPrefs, and Update runs Swipe only while
 * the loaded scene is StorePage. Swipe raycasts clicks to grant one-time coin rewards, some after
 * a two-second Invoke delay, and turns vertical swipes into a page index from 0 to 4.
 * checkWithProductId credits coins or keys for a purchased product ID and reports it through
 * AlertPopUp when one exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class storeTween : MonoBehaviour
{
	/// <summary>
	/// Static, so the page position is shared by all instances; Start resets it to 0.
	/// </summary>
	public static int index;
	public Transform[] place;
	public Material[] levels;
	public float FadeTime = 0.5f;
	public float speed;
	
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	GUITexture[] allChildren;
	float screenWidth, screenHight;
	
	public GameObject playOrBuy;
	Texture2D playTexture; 
	Texture2D buyTexture;

	public Camera clickcam;

	public static bool isLoggedinOnFacebook;

public static bool haspublishpermissions;

public static bool friendsInvited;

static Dictionary<string,int> fu;

	
	void Start()
	{
		index = 0;
		speed = 20f;
		
		// Seeds keys only when absent, so saved progress and already-claimed rewards survive later
		// visits.
		if(!PlayerPrefs.HasKey(GameEnums.TotalUnlockedChars))
		{
			PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,0);
		} 

		if(!PlayerPrefs.HasKey("ShareDone"))
		{
			PlayerPrefs.SetInt("ShareDone",0);
		} 
		
		if(!PlayerPrefs.HasKey("ShareDone2"))
		{
			PlayerPrefs.SetInt("ShareDone2",0);
		} 
	}
	 string[] skus = {"com.lanlelio.runrun3.propack",
		"com.lanlelio.runrun3.boosterpack",
		"com.lanlelio.runrun3.superpack",
		"com.lanlelio.runrun3.megapack",
		"com.lanlelio.runrun3.ultrapack",
		"com.lanlelio.runrun3.supersurpluspack",
		"com.lanlelio.runrun3.supersmashpack",

		"com.lanlelio.runrun3.minikeypack",
		"com.lanlelio.runrun3.megakeyspack",
		};



	float scalingObj = 1.5f;
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	void Update()
	{
		if(Application.loadedLevelName!="StorePage")
			return;

		Swipe();
	}
	public void checkCharacterLocks(int checkLock)
	{
		if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars) >= checkLock)
		{

		}

	}

	public void Swipe()
	{
	

		if (Input.GetMouseButtonDown(0)) {
			firstPressPos = Input.mousePosition;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast (ray, out hit)) 
			{
				if(hit.transform.name=="Recommend")
				{
					print("isclicked on google............");
					if(PlayerPrefs.GetInt("RecommendDone")==0)
					{
						PlayerPrefs.SetInt("RecommendDone",1);
						PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+2000);
					}
				}
				if(hit.transform.name=="Share")
				{
					print("isclicked on FB.............");
					postOnFacebook();

					// Coins come two seconds after posting, through giveCoins, and only once
					// because ShareDone gates them.
					Invoke("giveCoins",2);
				}
				if(hit.transform.name=="invite")
				{

					Invoke("giveCoins2",2);
				}
			}
			if(Physics.Raycast(ray,out hit))
			{


					if(hit.transform.name == "BuyBtn"){
						if(index==0)
						{

						}
						if(index==1)
						{

						}
							
						}
					}
		

		}

		if (Input.GetMouseButtonUp(0)) 
		{
			secondPressPos = Input.mousePosition;
			// Normalized, so only direction counts: a release at (0.3, 0.95) from the press passes
			// as an upward swipe, while (0.7, 0.7) fails the |x| < 0.5 test and changes nothing.
			currentSwipe = (secondPressPos - firstPressPos).normalized;
			if(currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
			{
				// Index stops at 4 going up and at 0 going down.
				if(index<4)
				{
					index++;
					if (index==0||index==1)
					{
					}
					else if(index==2)
					{

					}
				}
			}
		
			if(currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
			{
				if(index>0)
				{
					index--;
					
					if (index==0||index==1)
					{
					}
					else if(index==2)
					{
	
					}
				}
			}

		}
		
	
		checkCharacterLocks(index);
	}

	void giveCoins()
{
		// ShareDone flips to 1 on the first grant, so repeated shares add nothing more.
		if(PlayerPrefs.GetInt("ShareDone")==0)
		{
			PlayerPrefs.SetInt("ShareDone",1);
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+2000);
		}


}
	void giveCoins2()
{
	if(PlayerPrefs.GetInt("ShareDone2")==0)
	{
		PlayerPrefs.SetInt("ShareDone2",1);
		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+5000);
	}

}

void dialogCompletedWithUrlEvent( string url)
{
	// The friend count is taken as the number of '&'-separated parts of the returned URL.
	string[] friendIds = url.Split('&');
	print("unityy friends="+friendIds.Length);
		
	// friendsInvited is static and not saved, so the 5000 coins are given once per app session.
	if(friendsInvited)
	{
		
	}else
		{
			PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+5000);
			friendsInvited = true;
		}


}



	void checkWithProductId(string _productId)
	{
	
		int coinsToAdd = 0;

		Debug.Log("checking with product "+_productId);

		// An ID matching no case leaves coinsToAdd at 0, so key packs add no coins here.
		switch(_productId){
		
				
			case "com.lanlelio.runrun3.boosterpack":
			
					coinsToAdd = 10000;
				break;
			case "com.lanlelio.runrun3.propack":
				coinsToAdd = 20000;
				break;
			case "com.lanlelio.runrun3.superpack":
				coinsToAdd = 30000;
				break;
			case "com.lanlelio.runrun3.megapack":
				coinsToAdd = 75000;
				break;
			case "com.lanlelio.runrun3.ultrapack":
				coinsToAdd = 125000;
				break;
			case "com.lanlelio.runrun3.supersurpluspack":
				coinsToAdd = 750000;
				break;
			case "com.lanlelio.runrun3.supersmashpack":
				coinsToAdd = 200000;
				break;

			
		}

		PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins)+coinsToAdd);

		int keysToAdd=0;

		if (_productId =="com.lanlelio.runrun3.minikeypack") {
			keysToAdd=25;
			PlayerPrefs.SetInt(GameEnums.Keys,PlayerPrefs.GetInt(GameEnums.Keys)+25);
		}

		if (_productId =="com.lanlelio.runrun3.megakeyspack") {
			keysToAdd=50;
			PlayerPrefs.SetInt(GameEnums.Keys,PlayerPrefs.GetInt(GameEnums.Keys)+50);
		}

		// The popup names keys when a key pack was bought and coins otherwise.
		if(AlertPopUp.mee)
		{
			if(keysToAdd>0)AlertPopUp.mee.AlertTxt.text="Added "+keysToAdd +" Keys Successfully";
			else AlertPopUp.mee.AlertTxt.text="Added "+coinsToAdd +" Coins Successfully";
		AlertPopUp.mee.showStoreAletPop();
		}

		

		
	}


public static void postOnFacebook()
{
	// Posts a feed story built from MainMenu's game URL, name, caption and icon through the
	// Facebook SDK.
	FB.Feed(MainMenu.GAME_URL, MainMenu.GAME_NAME, MainMenu.GAME_CAPTION, MainMenu.GAME_ICON_URL);
}
}
