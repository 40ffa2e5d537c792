using UnityEngine;

public class LoadAndLOad : MonoBehaviour {

	public GameObject Tfuu;
	// Use this for initialization
	public void Awake () {
		// Tfuu must be assigned and carry GoogleMobileAdsDemoScript, or this throws during scene
		// load.
		Tfuu.GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();

	}
	

}
