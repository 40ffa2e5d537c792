/// <summary>
/// One friend's ID, first name and picture URL, as Util.GetFriendList fills it.
/// </summary>
public class FriendsDetails {
	public string ID;
	public string FirstName;
	public string ImageURL;
}
