// Stand-in for Unity's engine services (Time, Screen, Application, Debug, Input, Camera, Animator, assets):
// not the real engine; the host program sets the platform, keys and touches and reads the animators.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
        /// <summary>
        /// The fullscreen argument is ignored in this stub; Unity also switches the window's
        /// fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool quitRequested;
        /// <summary>
        /// Quit only raises a flag for the host to read in this stub, while Unity ends the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view of the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum KeyCode { None, W, A, S, D, E, Space, LeftShift, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), wanted = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Queue<(int finger, TouchPhase phase, Vector2 pos)> touchQueue = new Queue<(int, TouchPhase, Vector2)>();
        static List<Touch> touches = new List<Touch>();

        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) wanted.Add(key); else wanted.Remove(key);
        }

        public static void TouchBegin(Vector2 pos, int finger = 0) => touchQueue.Enqueue((finger, TouchPhase.Began, pos));
        public static void TouchMove(Vector2 pos, int finger = 0) => touchQueue.Enqueue((finger, TouchPhase.Moved, pos));
        public static void TouchEnd(int finger = 0) => touchQueue.Enqueue((finger, TouchPhase.Ended, default));

        // One queued touch change a frame; a finger left alone is Stationary. An ended finger is gone
        // the next frame, and the fingers after it in the list move up.
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in wanted) if (!held.Contains(k)) down.Add(k);
            foreach (KeyCode k in held) if (!wanted.Contains(k)) up.Add(k);
            held = new HashSet<KeyCode>(wanted);

            touches.RemoveAll(x => x.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
                touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, deltaTime = Host.FrameTime, phase = TouchPhase.Stationary };
            if (touchQueue.Count == 0) return;
            var (finger, phase, pos) = touchQueue.Dequeue();
            int index = touches.FindIndex(x => x.fingerId == finger);
            if (index < 0 && phase != TouchPhase.Began) return;
            if (index < 0)
            {
                touches.Add(new Touch { fingerId = finger, deltaTime = Host.FrameTime });
                index = touches.Count - 1;
            }
            Touch t = touches[index];
            t.phase = phase;
            if (phase == TouchPhase.Began) t.position = pos;
            if (phase == TouchPhase.Moved) { t.deltaPosition = pos - t.position; t.position = pos; }
            touches[index] = t;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static float GetAxisRaw(string axis)
        {
            switch (axis)
            {
                case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
                // An axis name other than these two gives 0 in this stub, unlike Unity, which
                // throws an ArgumentException for an axis not set up in the Input Manager.
                default: return 0f;
            }
        }

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public class Camera : Behaviour { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Parameters, triggers and played states are kept for the host to read; a state that a trigger
    // starts runs its behaviours for the state's length; animation events fire while a bool is true.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();
        public List<string> played = new List<string>();
        readonly List<(string trigger, StateMachineBehaviour behaviour, float length)> states = new List<(string, StateMachineBehaviour, float)>();
        readonly List<(StateMachineBehaviour behaviour, float left)> running = new List<(StateMachineBehaviour, float)>();
        string eventBool;
        float eventInterval, eventTime;
        string[] eventMessages;
        int eventIndex;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// Play only records the state name in this stub; Unity switches the animator to that
        /// state.
        /// </summary>
        public void Play(string stateName) => played.Add(stateName);

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            foreach (var s in states)
                if (s.trigger == name)
                {
                    running.Add((s.behaviour, s.length));
                    // The state starts and OnStateEnter runs at once inside SetTrigger in this
                    // stub, while Unity takes a trigger up in its next animator update.
                    s.behaviour.OnStateEnter(this, default, 0);
                }
        }

        public void AddStateBehaviour(string trigger, StateMachineBehaviour behaviour, float length) => states.Add((trigger, behaviour, length));

        public void AddEvent(string boolParameter, float interval, params string[] messages)
        {
            eventBool = boolParameter;
            eventInterval = interval;
            eventMessages = messages;
        }

        internal void Tick(float dt)
        {
            for (int i = 0; i < running.Count; i++)
            {
                var (behaviour, left) = running[i];
                behaviour.OnStateUpdate(this, default, 0);
                running[i] = (behaviour, left - dt);
            }
            foreach (var r in running.ToArray())
                if (r.left <= 1e-4f)
                {
                    running.Remove(r);
                    r.behaviour.OnStateExit(this, default, 0);
                }
            if (eventBool == null || !GetBool(eventBool)) { eventTime = 0f; return; }
            eventTime += dt;
            if (eventTime >= eventInterval - 1e-4f)
            {
                eventTime = 0f;
                gameObject.SendMessage(eventMessages[eventIndex++ % eventMessages.Length]);
            }
        }
    }
}
