// Stands in for Unity's Input on the console: a `touch PATH` line is a tap on that object (the button goes down and up
// in one frame, the mouse at the object), `key escape` presses Escape for one frame.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static GameObject s_NextTap, s_Tapped;
		static bool s_NextEscape, s_Escape;
		static Vector3 s_Mouse;

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Tapped != null; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapped != null; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapped != null; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_Escape; }

		// the object that this frame's raycasts hit
		internal static GameObject tapped { get { return s_Tapped != null && s_Tapped.activeInHierarchy ? s_Tapped : null; } }

		internal static bool pending { get { return s_NextTap != null || s_NextEscape; } }
		internal static void Tap(GameObject go) { s_NextTap = go; }
		internal static void Press(KeyCode key) { s_NextEscape = true; }

		internal static void BeginFrame()
		{
			s_Tapped = s_NextTap;
			s_Escape = s_NextEscape;
			s_NextTap = null;
			s_NextEscape = false;
			if (s_Tapped != null) s_Mouse = s_Tapped.transform.position;
		}

		internal static void EndFrame() { s_Tapped = null; s_Escape = false; }

		internal static void Reset() { s_NextTap = s_Tapped = null; s_NextEscape = s_Escape = false; s_Mouse = Vector3.zero; }
	}
}
