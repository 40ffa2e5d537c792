// Stand-in for the Facebook SDK: no network and no log-in. It is logged in when the environment setting
// FB_GRAPH names a Graph file, a JSON object keyed by path ("/me", "/me/apprequests") whose values answer
// FB.API; stubs/graph.json is a sample. FB.Feed prints the post where the SDK opens its dialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

/// <summary>
/// Text is the answer as the Graph file holds it; Json the same, parsed into Dictionary&lt;string, object&gt;
/// and List&lt;object&gt;.
/// </summary>
public class FBResult
{
	public string Text;
	public Dictionary<string, object> Json;
}

public static class FB
{
	static HideUnityDelegate onHideUnity;

	static string Graph {
		get { return Environment.GetEnvironmentVariable("FB_GRAPH"); }
	}

	public static bool IsLoggedIn {
		get { return !string.IsNullOrEmpty(Graph); }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		FB.onHideUnity = onHideUnity;
		onInitComplete();
	}

	/// <summary>
	/// The query's path without version and parameters picks the answer: "/v2.0/me?fields=..." reads "/me".
	/// </summary>
	public static void API(string query, FacebookDelegate callback)
	{
		string path = Regex.Replace(query.Split('?')[0], "^/v[0-9.]+", "");
		JsonElement answer = JsonDocument.Parse(File.ReadAllText(Graph)).RootElement.GetProperty(path);
		callback(new FBResult { Text = answer.GetRawText(), Json = (Dictionary<string, object>)Parse(answer) });
	}

	static object Parse(JsonElement element)
	{
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			return element.EnumerateObject().ToDictionary(property => property.Name, property => Parse(property.Value));
		case JsonValueKind.Array:
			return element.EnumerateArray().Select(Parse).ToList();
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.Null:
			return null;
		default:
			return element.GetBoolean();
		}
	}

	/// <summary>
	/// The game is hidden while the post's dialog is up, until the next frame.
	/// </summary>
	public static void Feed(string link, string linkName, string linkCaption, string picture)
	{
		Debug.Log("FB.Feed " + linkName + ": " + linkCaption + " " + link + " " + picture);
		if (onHideUnity != null) {
			onHideUnity(false);
			new GameObject("FeedDialog").AddComponent<FeedDialog>();
		}
	}

	class FeedDialog : MonoBehaviour
	{
		void Update()
		{
			onHideUnity(true);
			Destroy(gameObject);
		}
	}
}
