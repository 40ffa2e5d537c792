using UnityEngine;
using System.Collections.Generic;

public static class Util {
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	/// <summary>
	/// Each Graph entry (id, first_name, picture.data.url) becomes a FriendsDetails in
	/// MainMenu.InvitableFriends or MainMenu.PlayingFriends, and its name goes into MainMenu.PlayerNames.
	/// </summary>
	public static void GetFriendList(List<object> entries, bool isInvitable)
	{
		foreach (object entry in entries) {
			Dictionary<string, object> friend = (Dictionary<string, object>)entry;
			Dictionary<string, object> picture = (Dictionary<string, object>)((Dictionary<string, object>)friend["picture"])["data"];
			FriendsDetails details = new FriendsDetails();
			details.ID = (string)friend["id"];
			details.FirstName = (string)friend["first_name"];
			details.ImageURL = (string)picture["url"];
			if (isInvitable) {
				MainMenu.InvitableFriends.Add(details);
			} else {
				MainMenu.PlayingFriends.Add(details);
			}
			MainMenu.PlayerNames[details.ID] = details.FirstName;
		}
	}
}
