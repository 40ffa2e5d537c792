/*
 * Serializable settings for one audio clip, editable in Unity's Inspector within ranges.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
	
	public string name;
	public AudioClip clip;
	
	[Range(0, 8f)]
	public float volume;
	
	[Range(.1f, 8f)]
	public float pitch;
	
	public bool loop;
	
	
	/// <summary>
	/// Public, but hidden so the Inspector never shows it.
	/// </summary>
	[HideInInspector]
	public AudioSource source;
	
	
}
