// Stands in for Unity's physics: colliders keep their settings, nothing is simulated. A raycast hits only what the
// console's `touch PATH` tapped in this frame, and nothing otherwise; a 2D one from a menu's camera only within that menu.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
	}

	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour { }

	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get; set; }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;

		public Collider2D collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, ~0); }

		// the tapped object's enabled collider, or a new one on it
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject go = Input.tapped;
			if (go == null) return false;
			Collider c = null;
			foreach (Component k in go.components) if (k is Collider x) { c = x; if (x.enabled) break; }
			if (c == null) c = go.AddComponent<Collider>();
			if (!c.enabled) return false;
			hitInfo.m_Collider = c;
			hitInfo.point = go.transform.position;
			return true;
		}
	}

	public static class Physics2D
	{
		// a menu camera (a child of its menu) sees only its own menu's objects
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			GameObject go = Input.tapped;
			Transform menu = Camera.rayFrom != null ? Camera.rayFrom.transform.parent : null, t = go != null ? go.transform : null;
			while (menu != null && t != null && t != menu) t = t.parent;
			if (t == null) return new RaycastHit2D();
			Collider2D c = (Collider2D)go.Get(typeof(Collider2D), false) ?? go.AddComponent<Collider2D>();
			return new RaycastHit2D { m_Collider = c.enabled ? c : null };
		}
	}
}
