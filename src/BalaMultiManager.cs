/*
 * Loads the CharacterSelect or GameMode scene for callers reaching it through mee, set in Awake.
 */
using UnityEngine;

public class BalaMultiManager : MonoBehaviour {
	public static BalaMultiManager mee;

	void Awake()
	{
		mee = this;
	}

	public void gotoCharSel()
	{
		Application.LoadLevel("CharacterSelect");
	}

	public void gotoGameMode()
	{
		Application.LoadLevel("GameMode");
	}
}
