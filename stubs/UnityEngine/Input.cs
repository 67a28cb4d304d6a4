// Stands in for UnityEngine.Input: one mouse button (and the same finger as a touch) and the back key, set by the typed commands.
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		static Vector3 s_mouse, s_lastMouse;
		static bool s_held;
		static int s_downFrame = -1, s_upFrame = -1, s_escapeFrame = -1;

		public static Vector3 mousePosition { get { return s_mouse; } }
		/// <summary>
		/// Only button 0 exists; other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == s_downFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == s_upFrame; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Time.frameCount == s_escapeFrame; }

		public static int touchCount { get { return s_held || Time.frameCount == s_upFrame ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and tapCount is always 1.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			var phase = Time.frameCount == s_downFrame ? TouchPhase.Began : Time.frameCount == s_upFrame ? TouchPhase.Ended
				: s_mouse != s_lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = s_mouse, deltaPosition = s_mouse - s_lastMouse, phase = phase, tapCount = 1 };
		}

		// The typed commands: each takes effect in the next frame.
		internal static void Press(Vector3 p) { s_lastMouse = s_mouse = p; s_held = true; s_downFrame = Time.frameCount + 1; }
		internal static void Move(Vector3 p) { s_mouse = p; }
		internal static void Release() { s_held = false; s_upFrame = Time.frameCount + 1; }
		internal static void Key(string name) { if (name == "escape") s_escapeFrame = Time.frameCount + 1; }
		internal static void EndFrame() { s_lastMouse = s_mouse; }
		internal static void Reset() { s_mouse = s_lastMouse = Vector3.zero; s_held = false; s_downFrame = s_upFrame = s_escapeFrame = -1; }
	}
}
