/*
 * Pooled scenery object; Create hands out a pooled copy at the origin.
 */
using UnityEngine;

public class Foliage : PooledObject {
	void Init() {
	}

	public Foliage Create() {
		return Alloc (Vector3.zero) as Foliage;
	}

	void Update() {
	}
}
