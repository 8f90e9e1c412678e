// Stands in for Unity's Input on the console: a `touch PATH` line is a tap on that object (the button goes down and up
// in one frame, the mouse at the object), `drag FROM > TO` presses on FROM, holds there a quarter second, moves onto TO
// and lets go there, `key escape` presses Escape for one frame.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static GameObject s_NextTap, s_Tapped, s_DragFrom, s_DragTo;
		static int s_Phase;	// 0 a tap: down and up in one frame; a drag: 1 down on FROM, 2 held there, 3 held on TO, 4 up on TO
		static bool s_NextEscape, s_Escape;
		static Vector3 s_Mouse;
		static float s_HoldEnd;

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Tapped != null && s_Phase != 4; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Tapped != null && s_Phase <= 1; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Tapped != null && (s_Phase == 0 || s_Phase == 4); }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_Escape; }

		// the object that this frame's raycasts hit
		internal static GameObject tapped { get { return s_Tapped != null && s_Tapped.activeInHierarchy ? s_Tapped : null; } }

		internal static bool pending { get { return s_NextTap != null || s_NextEscape || s_DragTo != null; } }
		internal static void Tap(GameObject go) { s_NextTap = go; }
		internal static void Drag(GameObject from, GameObject to) { s_DragFrom = from; s_DragTo = to; s_Phase = 0; }
		internal static void Press(KeyCode key) { s_NextEscape = true; }

		internal static void BeginFrame()
		{
			if (s_DragTo != null)
			{
				if (s_Phase == 0) s_HoldEnd = Time.realtimeSinceStartup + 0.25f;
				s_Phase = s_Phase == 0 ? 1 : s_Phase == 1 || (s_Phase == 2 && Time.realtimeSinceStartup < s_HoldEnd) ? 2 : s_Phase + 1;
				s_Tapped = s_Phase <= 2 ? s_DragFrom : s_DragTo;
				if (s_Phase == 4) s_DragTo = null;
			}
			else
			{
				s_Phase = 0;
				s_Tapped = s_NextTap;
			}
			s_Escape = s_NextEscape;
			s_NextTap = null;
			s_NextEscape = false;
			if (s_Tapped != null) s_Mouse = s_Tapped.transform.position;
		}

		internal static void EndFrame() { s_Tapped = null; s_Escape = false; }

		internal static void Reset() { s_NextTap = s_Tapped = s_DragFrom = s_DragTo = null; s_Phase = 0; s_NextEscape = s_Escape = false; s_Mouse = Vector3.zero; }
	}
}
