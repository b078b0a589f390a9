// Stand-in for the Unity engine: not Unity, no renderer, no physics but trigger overlap, no sound.
namespace UnityEngine
{
	/// <summary>
	/// A trigger box around the position, size scaled by localScale.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		internal bool Overlaps (Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position, sa = transform.localScale, sb = o.transform.localScale;
			return Near (a.x - b.x, size.x * sa.x + o.size.x * sb.x) && Near (a.y - b.y, size.y * sa.y + o.size.y * sb.y)
				&& Near (a.z - b.z, size.z * sa.z + o.size.z * sb.z);
		}

		static bool Near (float distance, float sizes)
		{
			return System.Math.Abs (distance) * 2 < sizes;
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material material { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}
}
