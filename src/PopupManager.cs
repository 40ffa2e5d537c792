/*
 * Hides every popup in popups and the blur board; others reach it through mee, set in Awake.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {
	public static PopupManager mee;
	public GameObject blurBoard;
	public GameObject[] popups;

	void Awake()
	{
		mee = this;
	}

	public void hideAllPopups()
	{
		foreach (GameObject popup in popups) {
			popup.SetActive(false);
		}
		blurBoard.SetActive(false);
	}
}
