/*
 * Holds the menu background AudioSource and keeps it alive across scene loads, exposing it through
 * a static reference once Start runs.
 */
using UnityEngine;

public class MenuBgSound : MonoBehaviour
{
    public static MenuBgSound mee;
    public AudioSource _msound;
    // Use this for initialization
    void Start()
    {
        mee = this;
        DontDestroyOnLoad(gameObject);
    }
    public void PlaySound()
    {
        _msound.Play();
    }
    public void StopSound()
    {
        _msound.Stop();
    }
}
