// Stand-in for the ad plug-in's scripts (AdManager, GoogleMobileAdsDemoScript): no ad is fetched or shown;
// each prints what it was asked for.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu }

	public static AdManager instance;

	void Awake()
	{
		instance = this;
	}

	public void RunActions(PageType page, int first, int second)
	{
		Debug.Log("AdManager.RunActions " + page + " " + first + " " + second);
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void RequestBanner()
	{
		Debug.Log("GoogleMobileAdsDemoScript.RequestBanner");
	}
}
