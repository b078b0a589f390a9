/*
 * Keeps a free list of inactive instances for each prefab. Copies made by Alloc remember their
 * prefab; Release deactivates them and pushes them onto that prefab's next chain, and Alloc pops
 * from the chain before instantiating anything new. Objects with no prefab are destroyed instead.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour {
	PooledObject prefab = null;
	PooledObject next = null;

	public PooledObject PoolPrefab { get {return prefab; } }
	public bool IsPooledInstance {
		get {
			return prefab != null;
		}
	}

	protected PooledObject Alloc(Vector3 position) {
		if (next != null) {
			PooledObject ret = next;
			next = ret.next;
			ret.next = null;
			ret.transform.position = position;
			ret.transform.rotation = Quaternion.identity;
			ret.gameObject.SetActive (true);
			return ret;
		}

		PooledObject p = Instantiate (this) as PooledObject;
		p.transform.position = position;
		p.prefab = this;
		return p;
	}

	public void Release() {
		if (prefab != null) {
			transform.parent = null;
			gameObject.SetActive (false);
			next = prefab.next;
			prefab.next = this;
		} else if (gameObject) {
			Destroy (gameObject);
		}
	}
}
