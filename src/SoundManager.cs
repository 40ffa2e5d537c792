using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager _instance;

	/// <summary>
	/// Never returns null. With no SoundManager in the scene, it creates one on a new GameObject that
	/// carries DontDestroy.
	/// </summary>
	public static SoundManager Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType<SoundManager>();
			}
			if (!_instance) {
				_instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				_instance.gameObject.AddComponent<DontDestroy>();
			}
			return _instance;
		}
	}

	public void PlayAudioClip(AudioClip clip, float volume)
	{
		AudioSource source = GetComponent<AudioSource>();
		if (!source) {
			source = gameObject.AddComponent<AudioSource>();
		}
		source.PlayOneShot(clip, volume);
	}
}
