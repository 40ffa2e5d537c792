/*
 * Acts as a persistent social hub built on the FB SDK. Awake resets the shared static lists and
 * starts FB.Init, and once init finds a logged-in user, SetInit asks for the profile with friend
 * lists and for the app requests. MeCallback stores the raw friend lists in statics that OpenPopup
 * waits for, and the popup turns them into a two-column grid of GetImage prefabs. RequestsCallback
 * turns app requests into RequestData, which ShowRequests splits into an asked tab and a given
 * tab, skipping any ID in RemovedRequestIDS. Most list state is static, so every scene reads the
 * one set kept by the surviving instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	public GameObject FriendPrefab;
	public GameObject FriendRequestPrefab;
	public string LifeObjectID;
	public static List<FriendsDetails> InvitableFriends;
	public static List<FriendsDetails> PlayingFriends;
	/// <summary>
	/// Selections for invites and life asks; OpenPopup and SelectDeselectFriends clear both before
	/// they broadcast.
	/// </summary>
	public static List<string> InvitionIds;
	public static List<string> AskLifeIds;
	/// <summary>
	/// Filled by ShowRequests from requests whose data is exactly "Life", in step with
	/// SendRequestIds; AcceptLifeIds and AcceptRequestIds are filled the same way from the given
	/// tab.
	/// </summary>
	public static List<string> SendLifeIds;
	public static List<string> AcceptLifeIds;
	/// <summary>
	/// Request IDs already dealt with; NoOfRequests and ShowRequests leave them out even after
	/// RequestsCallback rebuilds requestsDetails.
	/// </summary>
	public static List<string> RemovedRequestIDS;
	public static List<string> SendRequestIds;
	public static List<string> AcceptRequestIds;
	public static List<string> AppFriendIds;
	public static bool IsInstantiatedFriendsListPopup;
	public GameObject FriendsListPopup;
	public static int ActiveFriendsList;
	public static int ActiveRequestsList;
	public static bool IsFBPopupOpened;
	public GameObject RequestListPopupPrefab;
	public GameObject RequestPopup;
	public Texture DummyTex;
	public GameObject[] ScrollAreas;
	private bool haveUserPicture;
	private float tournamentLength;
	private int mainMenuLevel;
	private string popupMessage;
	private float popupTime;
	private float popupDuration;
	private List<RequestData> requestsDetails;
	/// <summary>
	/// Next row Y for the playing grid and the invite grid; they only move down and are never
	/// reset, so a second build lands below the first.
	/// </summary>
	private float currentNormalY;
	private float currentInviteY;
	public static bool IsShareOnLoggedIn;
	public static bool OpenPopupOnLoggedIn;
	private LoadingState loadingState;
	private static MainMenu _instance;
	public const string GAME_URL = "https://play.google.com/store/apps/details?id=com.timuzsolutions.runrun3d2&referrer=fbpost";
	public const string GAME_NAME = "Run Run 3D 2";
	public const string GAME_CAPTION = "Play the Best running game";
	public const string GAME_ICON_URL = "http://goo.gl/3B3Agd";
	private Vector2 mouseLastPos;
	private bool mouseDragging;
	private Vector2 buttonPos;
	private Vector2 scrollPosition = Vector2.zero;
	private int tournamentWidth = 512;
	private string recentFBRequestsResult = string.Empty;
	/// <summary>
	/// Asks for the player's id and first name plus up to 30 friends and 30 invitable friends, each
	/// with a 128 by 128 picture.
	/// </summary>
	private string meQueryString = "/v2.0/me?fields=id,first_name,friends.limit(30).fields(first_name,id,picture.width(128).height(128)),invitable_friends.limit(30).fields(first_name,id,picture.width(128).height(128),devices)";
	private List<GetImage> invitationsBackup = new List<GetImage>();
	private List<GetImage> asklifeIdsBackup = new List<GetImage>();
	private Dictionary<string, string> formData = new Dictionary<string, string>();

	/// <summary>
	/// Lookup caches keyed by user ID; GetPlayerName reads PlayerNames, while GetProfilePic and
	/// ShowRequests read friendImages.
	/// </summary>
	public static Dictionary<string, string> PlayerNames = new Dictionary<string, string>();
	/// <summary>
	/// Raw JSON friend entries from MeCallback; OpenPopup treats null here as the profile not being
	/// loaded yet.
	/// </summary>
	private static List<object> friends = null;
	private static List<object> invitableFriends = null;
	private static Dictionary<string, string> profile = null;
	private static List<object> scores = null;
	public static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();

	public static event LoggedIn LoggedInEvent;
	public static event SelectFriend SelectFriendEvent;
	public static event Popup PopupEvent;
	public static event Popup RequestPopupEvent;
	public static event Popup ClosePopupEvent;
	public static event Popup CloseRequestPopupEvent;

	private delegate void LoadPictureCallback(Texture texture);

	private enum LoadingState {
		WAITING_FOR_INIT = 0,
		WAITING_FOR_INITIAL_PLAYER_DATA = 1,
		DONE = 2,
	}

	public delegate void LoggedIn(bool loggedIn);
	public delegate void Popup();
	public delegate void SelectFriend(bool isSelected);

	/// <summary>
	/// Returns the live MainMenu, searching the scene first and otherwise creating a bare
	/// GameObject with MainMenu and DontDestroy. AddComponent runs Awake at once, so a new instance
	/// also resets the lists and calls FB.Init.
	/// </summary>
	public static MainMenu Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType<MainMenu>();
			}
			if (!_instance) {
				_instance = new GameObject().AddComponent<MainMenu>();
				_instance.gameObject.AddComponent<DontDestroy>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Counts pending requests. Once RequestsCallback has stored a non-empty response, removed IDs
	/// are excluded: 5 requests with 2 of their IDs in RemovedRequestIDS gives 3. Before that it
	/// returns the raw list count.
	/// </summary>
	public int NoOfRequests {
		get {
			if (requestsDetails == null) {
				requestsDetails = new List<RequestData>();
			}
			if (!string.IsNullOrEmpty(recentFBRequestsResult)) {
				return RemoveIDsCount();
			}
			return requestsDetails.Count;
		}
	}

	/// <summary>
	/// Returns how many requests are not in RemovedRequestIDS, not how many were removed; both
	/// lists must already exist, which Awake ensures.
	/// </summary>
	public int RemoveIDsCount()
	{
		int removedCount = 0;
		for (int i = 0; i < requestsDetails.Count; i++) {
			if (RemovedRequestIDS.Contains(requestsDetails[i].RequestID)) {
				removedCount++;
			}
		}
		return requestsDetails.Count - removedCount;
	}

	void Awake()
	{
		Util.Log("Awake");
		// A MainMenu that wakes while another is kept leaves, so the kept one's data stays.
		if (_instance && _instance != this) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		// The lists are created before FB.Init so that no callback or NoOfRequests call meets a
		// null list.
		setDefaults();
		DontDestroyOnLoad(gameObject);
		FB.Init(SetInit, OnHideUnity);
	}

	/// <summary>
	/// Replaces every shared list with an empty one; only the instance that becomes the singleton
	/// calls it, because duplicates return before reaching it.
	/// </summary>
	void setDefaults()
	{
		InvitableFriends = new List<FriendsDetails>();
		PlayingFriends = new List<FriendsDetails>();
		InvitionIds = new List<string>();
		AppFriendIds = new List<string>();
		AskLifeIds = new List<string>();
		SendLifeIds = new List<string>();
		AcceptLifeIds = new List<string>();
		requestsDetails = new List<RequestData>();
		SendRequestIds = new List<string>();
		AcceptRequestIds = new List<string>();
		RemovedRequestIDS = new List<string>();
	}

	void SetInit()
	{
		Util.Log("SetInit");
		enabled = true;
		// Profile and requests are fetched only when a session already exists; the two callbacks
		// can finish in either order.
		if (FB.IsLoggedIn) {
			FB.API(meQueryString, MeCallback);
			RefreshRequests();
		}
	}

	void MeCallback(FBResult result)
	{
		// Expects id, first_name, friends.data and invitable_friends.data in the reply; a missing
		// key makes the dictionary indexer throw before the friend lists are set.
		Dictionary<string, object> me = result.Json;
		profile = new Dictionary<string, string>();
		profile["id"] = (string)me["id"];
		profile["first_name"] = (string)me["first_name"];
		// A non-empty Username is one of the conditions checkIfUserDataReady waits on.
		GameStateManager.Username = profile["first_name"];
		friends = (List<object>)((Dictionary<string, object>)me["friends"])["data"];
		invitableFriends = (List<object>)((Dictionary<string, object>)me["invitable_friends"])["data"];
	}

	void OnHideUnity(bool isGameShown)
	{
		Util.Log("OnHideUnity");
		// Freezes game time while the SDK covers the game with its own UI, and restores normal
		// speed when the game is shown again.
		if (!isGameShown) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}

	void updateFBMessagesText()
	{
		// Tells the message button, if one exists in the scene, that the request list has changed.
		FBMessageButton messageButton = FindObjectOfType<FBMessageButton>();
		if (messageButton) {
			messageButton.GotMessages();
		}
	}

	public Texture GetProfilePic(string userId)
	{
		Texture texture;
		// Falls back to DummyTex when no picture is cached for the ID.
		if (friendImages.TryGetValue(userId, out texture)) {
			return texture;
		}
		Debug.Log("No profile pic with specified Id " + userId);
		return DummyTex;
	}

	public string GetPlayerName(string userId)
	{
		string playerName;
		// Falls back to the fixed name "Player" when the ID has no cached name.
		if (PlayerNames.TryGetValue(userId, out playerName)) {
			return playerName;
		}
		Debug.Log("No player name found with this UserId");
		return "Player";
	}

	void GetFriendImage(string senderID)
	{
	}

	void MyPictureCallback(Texture texture)
	{
	}

	int getScoreFromEntry(object obj)
	{
		Dictionary<string, object> entry = (Dictionary<string, object>)obj;
		// Convert.ToInt32 accepts whichever boxed number type the JSON parser produced, such as
		// long or double, where a direct cast to int would fail.
		return Convert.ToInt32(entry["score"]);
	}

	void checkIfUserDataReady()
	{
		Util.Log("checkIfUserDataReady");
		// Moves to DONE only from WAITING_FOR_INITIAL_PLAYER_DATA, and only once both the picture
		// and the name have arrived.
		if (loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA && haveUserPicture && !string.IsNullOrEmpty(GameStateManager.Username)) {
			Util.Log("user data ready");
			loadingState = LoadingState.DONE;
		}
	}

	void OnLevelWasLoaded(int level)
	{
	}

	void OnApplicationFocus(bool hasFocus)
	{
		Util.Log("hasFocus " + (hasFocus ? "Y" : "N"));
	}

	bool IsInTournamentArea(Vector2 p)
	{
		// True for points in the rightmost tournamentWidth pixels: on a 1280-pixel-wide screen
		// with width 512, x must exceed 768.
		return p.x > Screen.width - tournamentWidth;
	}

	void ScrollTournament(float delta)
	{
		// Clamps the scroll between 0 and tournamentLength minus screen height. With length 1500
		// and height 1000, a delta of 700 from 0 stops at 500. The lower clamp runs last, so
		// content shorter than the screen stays at 0.
		scrollPosition.y = scrollPosition.y + delta;
		if (scrollPosition.y > tournamentLength - Screen.height) {
			scrollPosition.y = tournamentLength - Screen.height;
		}
		if (scrollPosition.y < 0f) {
			scrollPosition.y = 0f;
		}
	}

	public void RefreshRequests()
	{
		// Only starts the fetch; NoOfRequests and ShowRequests see the new data after
		// RequestsCallback runs.
		FB.API("/me/apprequests", RequestsCallback);
	}

	/// <summary>
	/// Keeps the raw answer in recentFBRequestsResult and makes one RequestData per request; its data
	/// field says what the sender asks for or gives.
	/// </summary>
	void RequestsCallback(FBResult result)
	{
		recentFBRequestsResult = result.Text;
		// The list is rebuilt from scratch each time, while RemovedRequestIDS is kept, so handled
		// requests stay hidden after a refresh.
		requestsDetails = new List<RequestData>();
		// Each entry needs id, data, and a from object with id and name; the casts and indexers
		// throw on any other shape.
		foreach (object entry in (List<object>)result.Json["data"]) {
			Dictionary<string, object> request = (Dictionary<string, object>)entry;
			Dictionary<string, object> sender = (Dictionary<string, object>)request["from"];
			RequestData requestData = new RequestData();
			requestData.RequestID = (string)request["id"];
			requestData.SenderID = (string)sender["id"];
			requestData.SenderName = (string)sender["name"];
			requestData.AskingFor = (string)request["data"];
			requestsDetails.Add(requestData);
		}
		updateFBMessagesText();
	}

	/// <summary>
	/// Lays cards out two per row: even indices at x 0, odd indices at x -2.5, and the row Y drops
	/// by 0.8 after each odd index. Indices 0 and 1 share the starting Y, and index 2 sits 0.8
	/// lower.
	/// </summary>
	void InstantiateFriendList(List<FriendsDetails> Friends, bool isInvitable)
	{
		if (isInvitable) {
			int index = 0;
			// index outlives this loop so that the playing friends continue the same grid.
			for (; index < Friends.Count; index++) {
				GameObject friendObject = Instantiate<GameObject>(FriendPrefab);
				friendObject.transform.parent = ScrollAreas[0].transform;
				if (index % 2 == 0) {
					friendObject.transform.localPosition = new Vector3(0f, currentInviteY, 5f);
				} else {
					friendObject.transform.localPosition = new Vector3(-2.5f, currentInviteY, 5f);
				}
				GetImage friendImage = friendObject.GetComponent<GetImage>();
				friendImage.Name = Friends[index].FirstName;
				friendImage.ImageURL = Friends[index].ImageURL;
				friendImage.IsAnInvite = true;
				friendImage.ID = Friends[index].ID;
				friendImage.IsSelected = true;
				friendImage.IsExistedInAll = true;
				StartCoroutine(friendImage.LoadPictureEnumerator());
				if (index % 2 == 1) {
					currentInviteY -= 0.8f;
				}
				invitationsBackup.Add(friendImage);
			}
			// The invite area also lists the static PlayingFriends after the invitable ones,
			// marked as not invites. With 3 invitable friends, the first playing card gets index 3
			// and takes the x -2.5 slot beside card 2.
			int playingIndex = 0;
			while (playingIndex < PlayingFriends.Count) {
				GameObject playingObject = Instantiate<GameObject>(FriendPrefab);
				playingObject.transform.parent = ScrollAreas[0].transform;
				if (index % 2 == 0) {
					playingObject.transform.localPosition = new Vector3(0f, currentInviteY, 5f);
				} else {
					playingObject.transform.localPosition = new Vector3(-2.5f, currentInviteY, 5f);
				}
				GetImage playingImage = playingObject.GetComponent<GetImage>();
				playingImage.Name = PlayingFriends[playingIndex].FirstName;
				playingImage.ImageURL = PlayingFriends[playingIndex].ImageURL;
				playingImage.IsAnInvite = false;
				playingImage.ID = PlayingFriends[playingIndex].ID;
				playingImage.IsSelected = true;
				playingImage.IsExistedInAll = true;
				StartCoroutine(playingImage.LoadPictureEnumerator());
				if (index % 2 == 1) {
					currentInviteY -= 0.8f;
				}
				invitationsBackup.Add(playingImage);
				playingIndex++;
				index++;
			}
		} else {
			// The playing area uses its own counter i from 0 and its own row Y in currentNormalY,
			// and its cards are kept in asklifeIdsBackup.
			for (int i = 0; i < Friends.Count; i++) {
				GameObject friendObject = Instantiate<GameObject>(FriendPrefab);
				friendObject.transform.parent = ScrollAreas[1].transform;
				if (i % 2 == 0) {
					friendObject.transform.localPosition = new Vector3(0f, currentNormalY, 5f);
				} else {
					friendObject.transform.localPosition = new Vector3(-2.5f, currentNormalY, 5f);
				}
				GetImage friendImage = friendObject.GetComponent<GetImage>();
				friendImage.Name = Friends[i].FirstName;
				friendImage.ImageURL = Friends[i].ImageURL;
				friendImage.IsAnInvite = false;
				friendImage.ID = Friends[i].ID;
				friendImage.IsSelected = true;
				friendImage.IsExistedInAll = false;
				StartCoroutine(friendImage.LoadPictureEnumerator());
				if (i % 2 == 1) {
					currentNormalY -= 0.8f;
				}
				asklifeIdsBackup.Add(friendImage);
			}
		}
	}

	/// <summary>
	/// Builds the friend lists once, on the first call that finds both raw lists loaded. Later
	/// calls only clear the current selections and raise PopupEvent over the existing cards.
	/// </summary>
	public void OpenPopup()
	{
		if (!IsInstantiatedFriendsListPopup) {
			if (friends == null || invitableFriends == null) {
				Debug.Log("No Friends found");
				// While OpenPopupOnLoggedIn is set, it retries every second until MeCallback has
				// filled the lists.
				if (OpenPopupOnLoggedIn) {
					Invoke("OpenPopup", 1f);
				}
				return;
			}
			OpenPopupOnLoggedIn = false;
			IsInstantiatedFriendsListPopup = true;
			// The playing list is converted before the invitable one, and both are converted
			// before either grid is built.
			Util.GetFriendList(friends, false);
			Util.GetFriendList(invitableFriends, true);
			Debug.Log("name friends count : " + PlayingFriends.Count + " : " + InvitableFriends.Count);
			InstantiateFriendList(InvitableFriends, true);
			InstantiateFriendList(PlayingFriends, false);
			if (PopupEvent != null) {
				PopupEvent();
			}
		} else {
			OpenPopupOnLoggedIn = false;
			InvitionIds.Clear();
			AskLifeIds.Clear();
			if (PopupEvent != null) {
				PopupEvent();
			}
		}
	}

	public void MakeListSelected()
	{
		if (SelectFriendEvent != null) {
			SelectFriendEvent(true);
		}
	}

	/// <summary>
	/// Builds the lists like OpenPopup, but without retrying, without clearing selections and
	/// without raising PopupEvent.
	/// </summary>
	public void OpenPopup(bool val)
	{
		if (!IsInstantiatedFriendsListPopup) {
			if (friends == null || invitableFriends == null) {
				return;
			}
			IsInstantiatedFriendsListPopup = true;
			Util.GetFriendList(friends, false);
			Util.GetFriendList(invitableFriends, true);
			Debug.Log("name friends count : " + PlayingFriends.Count + " : " + InvitableFriends.Count);
			InstantiateFriendList(InvitableFriends, true);
			InstantiateFriendList(PlayingFriends, false);
		}
	}

	void SelectDeselectFriends(bool select)
	{
		InvitionIds.Clear();
		AskLifeIds.Clear();
		if (SelectFriendEvent != null) {
			SelectFriendEvent(select);
		}
	}

	/// <summary>
	/// Each call creates a new popup and new ID lists. The asked tab takes requests whose data is
	/// exactly "Life". The given tab takes those whose data contains "Life" but is not equal to it.
	/// Any other request appears in neither tab.
	/// </summary>
	public void ShowRequests()
	{
		SendLifeIds = new List<string>();
		SendRequestIds = new List<string>();
		AcceptLifeIds = new List<string>();
		AcceptRequestIds = new List<string>();
		RequestPopup = Instantiate<GameObject>(RequestListPopupPrefab);
		RequestPopup.transform.localPosition = new Vector3(0f, 30f, 0f);
		TabSelector tabSelector = RequestPopup.GetComponentInChildren<TabSelector>();
		float askedY = 0f;
		float givenY = 0f;
		Vector3 position = new Vector3(0f, 0f, 5f);
		if (requestsDetails != null) {
			foreach (RequestData requestData in requestsDetails) {
				if (!RemovedRequestIDS.Contains(requestData.RequestID)) {
					string senderName = requestData.SenderName;
					string askingFor = requestData.AskingFor;
					if (askingFor == "Life") {
						position.y = askedY;
						GameObject requestObject = Instantiate<GameObject>(FriendRequestPrefab);
						requestObject.transform.parent = tabSelector.ScrollAreas[0].transform;
						requestObject.transform.localPosition = position;
						Request request = requestObject.GetComponent<Request>();
						// Names longer than 10 characters are cut to their first 10.
						request.NameText.text = senderName.Length <= 10 ? senderName : senderName.Substring(0, 10);
						request.InfoText.text = "Asked for key";
						request.IsExistedToSent = true;
						request.IsSelected = true;
						request.UserID = requestData.SenderID;
						request.RequestID = requestData.RequestID;
						// The sender ID and request ID are added together, so SendLifeIds and
						// SendRequestIds stay index-aligned.
						SendLifeIds.Add(request.UserID);
						SendRequestIds.Add(request.RequestID);
						Texture texture;
						// A cached picture is used only if one exists; otherwise the prefab keeps
						// its own texture.
						if (friendImages.TryGetValue(requestData.SenderID, out texture)) {
							request.ProfilePic.material.mainTexture = texture;
						}
						// Rows step down 1.05 units each; the given tab keeps its own counter.
						askedY -= 1.05f;
					}
				}
			}
			foreach (RequestData requestData in requestsDetails) {
				if (!RemovedRequestIDS.Contains(requestData.RequestID)) {
					string senderName = requestData.SenderName;
					string askingFor = requestData.AskingFor;
					if (askingFor != "Life" && askingFor.Contains("Life")) {
						position.y = givenY;
						GameObject requestObject = Instantiate<GameObject>(FriendRequestPrefab);
						requestObject.transform.parent = tabSelector.ScrollAreas[1].transform;
						requestObject.transform.localPosition = position;
						Request request = requestObject.GetComponent<Request>();
						request.NameText.text = senderName.Length <= 10 ? senderName : senderName.Substring(0, 10);
						request.InfoText.text = "Gave you a key";
						request.IsExistedToSent = false;
						request.IsSelected = true;
						request.UserID = requestData.SenderID;
						request.RequestID = requestData.RequestID;
						AcceptLifeIds.Add(request.UserID);
						AcceptRequestIds.Add(request.RequestID);
						Texture texture;
						if (friendImages.TryGetValue(requestData.SenderID, out texture)) {
							request.ProfilePic.material.mainTexture = texture;
						}
						givenY -= 1.05f;
					}
				}
			}
			// RequestPopupEvent fires only after both tabs are filled.
			if (RequestPopupEvent != null) {
				RequestPopupEvent();
			}
		} else {
			Debug.Log("Reading Requests..");
		}
	}

	void DeleteRequest(string[] requestIDs)
	{
	}

	public static void FriendPictureCallback(Texture texture)
	{
		GameStateManager.FriendTexture = texture;
	}

	IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
	{
		// The WWW object is disposed only after the callback has read its texture.
		using (WWW www = new WWW(url)) {
			yield return www;
			callback(www.texture);
		}
	}

	void LoadPictureURL(string url, LoadPictureCallback callback)
	{
		StartCoroutine(LoadPictureEnumerator(url, callback));
	}
}
