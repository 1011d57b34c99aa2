// Plain stand-in for the Unity engine, written for this project's callers:
// Input (mouse button 0, touches and key presses), fed by Host.PointerDown/Move/Up, Host.SetTouches
// and Host.PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    /// <summary>One finger on the screen (pixels, origin bottom-left).</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The keys called; Escape is Android's back key.</summary>
    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Pointer and touch state of the current frame.</summary>
    public static class Input
    {
        private static Vector3 _mouse;
        private static Vector2 _pressPosition;
        private static bool _held, _down, _up, _multi;
        private static readonly List<Touch> _touches = new List<Touch>();
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return _mouse; } }
        /// <summary>
        /// Only button 0 is tracked here, so any other button always reads false, unlike Unity,
        /// which reports buttons 0 to 2 separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButton(int button) { return button == 0 && (_held || _down); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }

        /// <summary>
        /// Mouse presses fill this list as touch 0 through Single, and touches set with SetTouches
        /// leave the mouse state alone; Unity keeps mouse and touches apart on desktop and, by
        /// default, drives the mouse from the first touch on a phone.
        /// </summary>
        public static int touchCount { get { return _touches.Count; } }
        public static Touch[] touches { get { return _touches.ToArray(); } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        /// <summary>Where the pointer was last pressed.</summary>
        internal static Vector2 pressPosition { get { return _pressPosition; } }

        internal static void Press(Vector2 pos)
        {
            _mouse = pos;
            _pressPosition = pos;
            _held = true;
            _down = true;
            Single(pos, TouchPhase.Began);
        }

        internal static void Move(Vector2 pos)
        {
            _mouse = pos;
            if (_held && !_multi)
            {
                Single(pos, _touches.Count > 0 && _touches[0].phase == TouchPhase.Began ? TouchPhase.Began : TouchPhase.Moved);
            }
        }

        internal static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        internal static void Release(Vector2 pos)
        {
            _mouse = pos;
            _held = false;
            _up = true;
            Single(pos, TouchPhase.Ended);
        }

        private static void Single(Vector2 pos, TouchPhase phase)
        {
            _multi = false;
            _touches.Clear();
            _touches.Add(new Touch { fingerId = 0, position = pos, phase = phase });
        }

        internal static void SetTouches(Touch[] touches)
        {
            _touches.Clear();
            _touches.AddRange(touches);
            _multi = touches.Length > 0;
        }

        /// <summary>Down/Up and key presses last one frame; the single touch moves on to Stationary, or goes once Ended.</summary>
        internal static void EndFrame()
        {
            _down = false;
            _up = false;
            _keysDown.Clear();
            if (!_multi && _touches.Count == 1)
            {
                Touch t = _touches[0];
                _touches.Clear();
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    _touches.Add(new Touch { fingerId = 0, position = t.position, phase = TouchPhase.Stationary });
                }
            }
        }

        internal static void Clear()
        {
            _mouse = Vector3.zero;
            _pressPosition = Vector2.zero;
            _held = _down = _up = _multi = false;
            _touches.Clear();
            _keysDown.Clear();
        }
    }
}
