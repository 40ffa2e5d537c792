/*
 * Holds a username and a friend texture as static fields shared by all callers.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour {
	public static string Username;
	public static Texture FriendTexture;
}
