/*
 * Shows MainMenu.Instance.NoOfRequests as text on its own Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBMessageButton : MonoBehaviour {
	public void GotMessages()
	{
		GetComponent<Text>().text = MainMenu.Instance.NoOfRequests.ToString();
	}
}
