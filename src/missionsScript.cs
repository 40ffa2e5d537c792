/*
 * Holds one static flag, missionsEnabled, shared by every caller.
 */
using UnityEngine;

public class missionsScript : MonoBehaviour {
	public static bool missionsEnabled;
}
