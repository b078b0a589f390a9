/*
 * Shared input checks: Advance fires on release of the mouse button or either arrow, Hold while
 * any is down.
 */
using UnityEngine;

public class GameInput
{
	public static bool Advance() {
		return Input.GetMouseButtonUp (0) ||
			Input.GetKeyUp (KeyCode.RightArrow) || 
			Input.GetKeyUp (KeyCode.LeftArrow);
	}
	public static bool Hold() {
		return Input.GetMouseButton (0) ||
			Input.GetKey (KeyCode.RightArrow) ||
			Input.GetKey (KeyCode.LeftArrow);
	}
}
