/*
 * Eases this object each frame toward a point behind and above a target, then forces its world y
 * to 8 and pushes z forward by 0.5, so the height field only shapes the lerp goal.
 */
using UnityEngine;

[System.Serializable]
public class SmoothFollow : MonoBehaviour 
{
	
	public Transform target;
	public float distance;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
	public float smooth1;
	public SmoothFollow () 
	{
		distance = 3.0f;
		height = 3.0f;
		damping = 5.0f;
		smoothRotation = true;
		rotationDamping = 10.0f;
		smooth1 = 6.0f;
	}

	public virtual void Update () {
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		// With damping 5 at 0.02 s per frame, it covers 10% of the remaining gap.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		// Look-at runs only when smoothRotation is false.
		if (!smoothRotation) SmoothLookAt ();
		Vector3 position = transform.position;
		position.y = 8f;
		position.z += 0.5f;
		transform.position = position;
	}

	public virtual void SmoothLookAt () {
		Vector3 relativePos = target.position - transform.position;
    Quaternion rotation = Quaternion.LookRotation (relativePos, Vector3.up);
		transform.rotation = Quaternion.Lerp (transform.rotation, rotation, smooth1 * Time.deltaTime);
	}

	
	public virtual void Main () {
	}

}
