/*
 * Steers the bike sideways along the z axis during Gameplay, tilting it toward the pressed arrow,
 * and ends the game when it leaves the active lanes or touches a tank. Other scripts reach it
 * through the static inst set in Start.
 */
using UnityEngine;

public class Bike : MonoBehaviour
{
	public float xAccel = 100;
	public float HoldAccel = 1000;
	public float OppositeAccel = 500;

	public static Bike inst;
	Vector3 desiredPos;
	int DesiredSlot = 0;
	float upRot;
	float KeyAccel;

	float xVel;

	void Start ()
	{
		inst = this;
	}
	
	public void Reset() {
		KeyAccel = 0;
		xVel = 0;
		transform.position = new Vector3 (0, 0, 0);
	}

	void Update ()
	{
		float dt = Time.deltaTime;
		if (GameUI.inst.state == GameState.Gameplay) {
			float rot = 0f;

			bool r = false, l = false;
			if (Input.GetKey (KeyCode.RightArrow)) {
				rot = -1;
				r = true;
			}
			if (Input.GetKey (KeyCode.LeftArrow)) {
				rot = 1;
				l = true;
			}


			if (r || l) {
				// KeyAccel grows while an arrow is held and drops to zero on release, so long
				// holds steer harder.
				KeyAccel += HoldAccel * dt;
			} else {
				KeyAccel = 0;
			}


			upRot = Mathf.Lerp (upRot, rot * 45, Time.deltaTime * 2);
			Quaternion q = Quaternion.Euler (new Vector3 (upRot, 0, 0));
			transform.rotation = q;

			// When the velocity opposes the pressed direction, 30% of it per second is damped on
			// top of the new acceleration.
			if (xVel * rot < 0) {
				xVel += -xVel * .3f * dt;
			}
			Vector3 p = transform.position;
			xVel += rot * (xAccel +  KeyAccel) * dt;
			p.z += xVel * dt;
			transform.position = p;
			// The road spans z from -LaneWidth/2 to LaneWidth*ActiveLanes - LaneWidth/2; with 2
			// lanes of 40 that is -20 to 60, and the bike may overshoot either edge by 10.
			if (p.z + 10 < -World.LaneWidth / 2 ||
				p.z - 10 > World.LaneWidth * World.inst.ActiveLanes - World.LaneWidth/2) {
				GameUI.inst.TransitionTo (GameState.GameOver);
			}
		}
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.GetComponent<Tank> () != null) {
			GameUI.inst.TransitionTo (GameState.GameOver);
		}
	}
}
