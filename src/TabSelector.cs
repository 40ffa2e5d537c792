/*
 * Holds the request popup's two tab areas, which the menu builder wires.
 */
using UnityEngine;

public class TabSelector : MonoBehaviour {
	public GameObject[] ScrollAreas;
}
