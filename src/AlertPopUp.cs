/*
 * Shows the store alert popup through the static mee, which Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertPopUp : MonoBehaviour {
	public static AlertPopUp mee;
	public Text AlertTxt;
	public GameObject storeAlertPop;

	void Awake()
	{
		mee = this;
	}

	public void showStoreAletPop()
	{
		storeAlertPop.SetActive(true);
	}
}
