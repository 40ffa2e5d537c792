using UnityEngine;
using System.Collections;

/// <summary>
/// One row of the friends popup.
/// </summary>
public class GetImage : MonoBehaviour {
	public string Name;
	public string ImageURL;
	public string ID;
	public bool IsAnInvite;
	public bool IsSelected;
	public bool IsExistedInAll;

	void Awake()
	{
		MainMenu.SelectFriendEvent += SelectFriend;
	}

	void OnDestroy()
	{
		MainMenu.SelectFriendEvent -= SelectFriend;
	}

	/// <summary>
	/// A selected row's ID goes back into InvitionIds for an invite row, else into AskLifeIds.
	/// </summary>
	void SelectFriend(bool isSelected)
	{
		IsSelected = isSelected;
		if (isSelected) {
			if (IsAnInvite) {
				if (!MainMenu.InvitionIds.Contains(ID)) {
					MainMenu.InvitionIds.Add(ID);
				}
			} else if (!MainMenu.AskLifeIds.Contains(ID)) {
				MainMenu.AskLifeIds.Add(ID);
			}
		}
	}

	public IEnumerator LoadPictureEnumerator()
	{
		using (WWW www = new WWW(ImageURL)) {
			yield return www;
			GetComponent<Renderer>().material.mainTexture = www.texture;
			MainMenu.friendImages[ID] = www.texture;
		}
	}
}
