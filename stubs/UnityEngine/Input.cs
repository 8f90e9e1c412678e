// Stands in for Unity's Input on the console: a `touch PATH` line is a tap on that object (the button goes down and up
// in one frame, the mouse at the object), `drag FROM > TO` holds the button down on FROM in one frame and lets it go
// on TO in the next, `key escape` presses Escape for one frame.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static GameObject s_NextTap, s_Tapped, s_DragTo;
		static int s_Phase;	// 0 tap: down and up in one frame, 1 drag start: down, 2 drag end: up
		static bool s_NextEscape, s_Escape;
		static Vector3 s_Mouse;

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Tapped != null; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapped != null && s_Phase != 2; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapped != null && s_Phase != 1; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_Escape; }

		// the object that this frame's raycasts hit
		internal static GameObject tapped { get { return s_Tapped != null && s_Tapped.activeInHierarchy ? s_Tapped : null; } }

		internal static bool pending { get { return s_NextTap != null || s_NextEscape || s_DragTo != null; } }
		internal static void Tap(GameObject go) { s_NextTap = go; }
		internal static void Drag(GameObject from, GameObject to) { s_NextTap = from; s_DragTo = to; }
		internal static void Press(KeyCode key) { s_NextEscape = true; }

		internal static void BeginFrame()
		{
			s_Phase = s_DragTo == null ? 0 : s_NextTap != null ? 1 : 2;
			s_Tapped = s_Phase == 2 ? s_DragTo : s_NextTap;
			if (s_Phase == 2) s_DragTo = null;
			s_Escape = s_NextEscape;
			s_NextTap = null;
			s_NextEscape = false;
			if (s_Tapped != null) s_Mouse = s_Tapped.transform.position;
		}

		internal static void EndFrame() { s_Tapped = null; s_Escape = false; }

		internal static void Reset() { s_NextTap = s_Tapped = s_DragTo = null; s_Phase = 0; s_NextEscape = s_Escape = false; s_Mouse = Vector3.zero; }
	}
}
