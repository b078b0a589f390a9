/*
 * Enemy tank that, during Gameplay, drives toward negative x and scores once when it is 5 units
 * behind the bike.
 */
using UnityEngine;

public class Tank : PooledObject
{
	bool scored = false;

	public Tank Create(Vector3 p) {
		Tank t = Alloc (p) as Tank;
		t.Init ();
		return t;
	}
	void Init() {
		scored = false;
		// Rotate is relative; Alloc resets reused tanks to identity first, so turns do not stack
		// across reuse.
		transform.Rotate (new Vector3 (0, 180, 0));
		transform.localScale = new Vector3 (1.6f, 1.7f, 1.6f);
	}
	
	void Update() {
		if (GameUI.inst.state == GameState.Gameplay) {
			if (!scored) {
				Vector3 p = transform.position;
				if (p.x + 5 < Bike.inst.transform.position.x) {
					scored = true;
					GameUI.inst.tanksPassed ++;
				}
			}

			Vector3 q = transform.position;
			// Speed grows by 3 per tank passed, from 150 to the 200 cap reached at 17 passed.
			q.x -= Time.deltaTime * Mathf.Min(150 + GameUI.inst.tanksPassed * 3, 200);
			transform.position = q;
		}
	}
}
