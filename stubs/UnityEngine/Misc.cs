// Stands in for Unity's screen, canvas, rigid body and settings classes: values kept, nothing shown or simulated.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		static int m_Width = 1280, m_Height = 720;

		public static int width { get { return m_Width; } }
		public static int height { get { return m_Height; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int width, int height, bool fullscreen) { m_Width = width; m_Height = height; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public static class RectTransformUtility
	{
		// the screen point where it meets the rectangle's plane, in the rectangle's own axes (no camera: screen pixels are world units)
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			localPoint = Quaternion.Inverse(rect.rotation) * (world - rect.position);
			return true;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionY = 4,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints { get; set; }
		public float mass { get; set; } = 1f;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public enum RuntimePlatform { Android = 11, IPhonePlayer = 8 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}

// Namespaces of Unity that some files name in a `using` line and use nothing from: they only need to exist.
namespace UnityEngine.EventSystems { internal static class NamespaceHolder { } }

namespace UnityEngine.SceneManagement { internal static class NamespaceHolder { } }
