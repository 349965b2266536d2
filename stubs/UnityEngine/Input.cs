// Stand-in for the Unity engine: mouse and keyboard input, set by the start program (SetMousePosition, PressMouse, ReleaseMouse, PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Vector3 mouse;
		static bool held;
		static bool down;
		static bool up;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static bool simulateMouseWithTouches { get; set; } = true;

		public static bool multiTouchEnabled { get; set; }

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is tracked, so buttons 1 and 2 always read false, unlike Unity.
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static void SetMousePosition(Vector3 position)
		{
			mouse = position;
		}

		public static void PressMouse()
		{
			held = true;
			down = true;
		}

		public static void ReleaseMouse()
		{
			held = false;
			up = true;
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			down = false;
			up = false;
			keysDown.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			held = false;
			mouse = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		B = 98,
		R = 114,
	}
}
