using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the key-requests popup.
/// </summary>
public class Request : MonoBehaviour {
	public Text NameText;
	public Text InfoText;
	public Renderer ProfilePic;
	public bool IsExistedToSent;
	public bool IsSelected;
	public string UserID;
	public string RequestID;
}
