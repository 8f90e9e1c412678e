// Stands in for Unity's Camera: keeps its settings and maps screen and world points orthographically
// (a view 10 units high on a screen of Screen.width x Screen.height pixels); nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public Camera() { all.Add(this); }

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		// the first enabled camera on an active object named "Main Camera"
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c == null);
				foreach (Camera c in all)
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.name == "Main Camera")
						return c;
				return null;
			}
		}

		static float UnitsPerPixel { get { return 10f / Screen.height; } }

		// the camera whose point the next 2D raycast starts from
		internal static Camera rayFrom;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			rayFrom = this;
			Vector3 local = new Vector3((p.x - Screen.width * 0.5f) * UnitsPerPixel, (p.y - Screen.height * 0.5f) * UnitsPerPixel, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width * 0.5f, local.y / UnitsPerPixel + Screen.height * 0.5f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}
}
