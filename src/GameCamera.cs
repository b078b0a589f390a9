/*
 * Follows the bike at the offset the camera starts with, easing toward it each frame.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	internal static GameCamera inst;
	Vector3 offset;
	Vector3 desiredPos;

	void Start ()
	{
		inst = this;
		offset = transform.position;
		// Aims at a point 55 units ahead of the bike along x; Bike.inst must already be set.
		Vector3 dir = Bike.inst.transform.position + new Vector3 (55, 0, 0) - transform.position;
		transform.rotation = Quaternion.LookRotation (dir);
	}
	
	void Update ()
	{
		desiredPos = Bike.inst.transform.position + offset;

		transform.position = Vector3.Lerp (transform.position, desiredPos, Time.deltaTime * 20);
	}
}
