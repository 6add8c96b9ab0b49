// The host side of the engine stand-in: what the Unity player would do around the game's scripts.
// The example program and the tests use it to build scenes, step frames, set input and call the
// engine's callbacks (animator states, triggers). Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityStandIn
{
    public static class EngineHost
    {
        public const float DefaultFrame = 1f / 60f;

        /// <summary>Drops every object and all engine state: a fresh player.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            UnityEngine.Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            Resources.unloadCalls = 0;
            Screen.width = 1366; Screen.height = 768; Screen.fullScreen = false;
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            UnityEngine.Random.InitState(1);
            UnityEngine.Networking.NetworkServer.ResetAll();
            ResetHooks?.Invoke();
        }

        /// <summary>Other stand-ins (networking, devices) clear their state here.</summary>
        public static event Action ResetHooks;

        public static void Step(int frames = 1, float frame = DefaultFrame)
        {
            for (int i = 0; i < frames; i++) Engine.Frame(frame);
        }

        /// <summary>Steps frames until the condition holds; false if it never does within the limit.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 6000, float frame = DefaultFrame)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Engine.Frame(frame); }
            return condition();
        }

        public static void StepSeconds(float seconds, float frame = DefaultFrame)
        {
            Step((int)Math.Ceiling(seconds / frame - 1e-4), frame);
        }

        /// <summary>Registers what builds scene <paramref name="index"/> when it is loaded.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            Engine.scenes[index] = build;
            Engine.sceneNames[name] = index;
        }

        /// <summary>Loads a scene now, as at the start of the player (scene 0; the first scene gets no
        /// OnLevelWasLoaded) or on a load.</summary>
        public static void LoadScene(int index) { Engine.LoadNow(index); }
        public static int LoadedLevel { get { return Engine.loadedLevel; } }

        /// <summary>Builds objects as one scene: their Awake and OnEnable run once all are built.</summary>
        public static void Build(Action build)
        {
            Engine.BeginDefer();
            try { build(); } finally { Engine.EndDefer(); }
        }

        /// <summary>A prefab asset: never awakened, not found by look-ups; Instantiate copies it.</summary>
        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name);
            g.isPrefab = true;
            return g;
        }

        public static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var g = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
            g.transform.SetParent(parent == null ? null : parent.transform, false);
            foreach (Type t in components) if (t != typeof(RectTransform)) g.AddComponent(t);
            return g;
        }

        // ---- input of the coming frames ----
        public static void SetKey(KeyCode key, bool down) { if (down) UnityEngine.Input.keys.Add(key); else UnityEngine.Input.keys.Remove(key); }
        public static void SetKey(string name, bool down) { SetKey(UnityEngine.Input.Parse(name), down); }
        public static void SetButton(string name, bool down) { if (down) UnityEngine.Input.buttons.Add(name); else UnityEngine.Input.buttons.Remove(name); }
        public static void SetAxis(string name, float value) { UnityEngine.Input.axes[name] = value; }
        public static void SetMouseButton(int button, bool down) { UnityEngine.Input.mouse[button] = down; }

        /// <summary>Holds a key for the coming frame only.</summary>
        public static void TapKey(KeyCode key) { SetKey(key, true); UnityEngine.Input.afterFrame.Add(() => SetKey(key, false)); }
        public static void TapButton(string name) { SetButton(name, true); UnityEngine.Input.afterFrame.Add(() => SetButton(name, false)); }
        public static void TapMouse(int button) { SetMouseButton(button, true); UnityEngine.Input.afterFrame.Add(() => SetMouseButton(button, false)); }
        /// <summary>Sets an axis for the coming frame only.</summary>
        public static void TapAxis(string name, float value) { SetAxis(name, value); UnityEngine.Input.afterFrame.Add(() => SetAxis(name, 0)); }

        // ---- engine callbacks ----
        /// <summary>Enters an animator state holding the behaviour: OnStateEnter now, OnStateUpdate each animator pass.</summary>
        public static T EnterState<T>(Animator animator, T behaviour, float length = 1f, string stateName = "") where T : StateMachineBehaviour
        {
            animator.Enter(behaviour, stateName, length);
            return behaviour;
        }
        /// <summary>Enters a state holding a new behaviour of type T, its fields set as the animator asset would set them.</summary>
        public static T EnterState<T>(Animator animator, Action<T> set = null, float length = 1f) where T : StateMachineBehaviour
        {
            T behaviour = ScriptableObject.CreateInstance<T>();
            if (set != null) set(behaviour);
            return EnterState(animator, behaviour, length);
        }
        public static void ExitState(Animator animator, StateMachineBehaviour behaviour) { animator.Exit(behaviour); }

        /// <summary>Sends a physics message (OnTriggerEnter, OnTriggerStay, OnTriggerExit, ...) to the object's scripts.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (Component c in target.GetComponents<MonoBehaviour>())
                if (((MonoBehaviour)c).isActiveAndEnabled || message.StartsWith("OnTrigger") == false) Engine.Call(c, message, args);
        }

        /// <summary>Calls one engine message on one script (OnPointerEnter, OnApplicationQuit, ...).</summary>
        public static object Call(Component script, string message, params object[] args) { return Engine.Call(script, message, args); }

        /// <summary>Errors and exceptions the scripts raised, as the engine's console would show them.</summary>
        public static IList<string> Errors { get { return Engine.errors; } }
        /// <summary>Keeps the scripts' Debug.Log and print output off the console (errors are still kept in Errors).</summary>
        public static bool QuietLog { get { return Debug.quiet; } set { Debug.quiet = value; } }
        public static IList<string> OpenedUrls { get { return Application.openedUrls; } }
        public static bool QuitRequested { get { return Application.quitRequested; } }
        /// <summary>How often the scripts asked Resources.UnloadUnusedAssets to free memory since the last reset.</summary>
        public static int UnloadUnusedAssetsCalls { get { return Resources.unloadCalls; } }
        public static string ResourcesRoot { get { return Resources.root; } set { Resources.root = value; } }
    }
}
