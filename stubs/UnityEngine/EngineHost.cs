// Stand-in for the Unity engine: the host's side, what the Unity player itself does. For player/ and tests only:
// load a built scene, run its frames (1/60 s each), press Input buttons, move and press the mouse, resize the
// window, set the data folder, and hear which clips started.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60;

        internal static readonly List<GameObject> itsObjects = new List<GameObject>();
        internal static readonly List<Component> itsComponents = new List<Component>();
        internal static readonly List<string> itsStartedClips = new List<string>();
        private static readonly Dictionary<(Type, string), MethodInfo> itsMessages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<string> itsPressedButtons = new HashSet<string>();
        private static readonly bool[] itsMouseButtons = new bool[3];
        private static GameObject itsPressedObject;
        private static bool isLoaded;

        public static bool isQuit { get; internal set; }
        public static Texture2D cursor { get; internal set; }
        public static GameObject pointerObject { get; private set; }

        // .. a fresh engine: no scene, no time, the standard window, the given data folder
        public static void Reset(string theDataPath, string theVersion)
        {
            itsObjects.Clear();
            itsComponents.Clear();
            itsStartedClips.Clear();
            itsPressedButtons.Clear();
            Array.Clear(itsMouseButtons);
            Input.Clear();
            itsPressedObject = null;
            pointerObject = null;
            isLoaded = false;
            isQuit = false;
            cursor = null;
            Time.frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Screen.SetResolution(1280, 720, false);
            AudioListener.volume = 1;
            Directory.CreateDirectory(theDataPath);
            Application.persistentDataPath = theDataPath;
            Application.version = theVersion;
            PlayerPrefs.Clear();
        }

        // .. loading: Awake of every component on an active object, in the order they were added
        public static void Load()
        {
            isLoaded = true;
            Wake(null);
        }

        // after the load: Awake at once for the components not yet awake under the root (null: all)
        internal static void Wake(GameObject theRoot)
        {
            if (!isLoaded)
            {
                return;
            }
            foreach (MonoBehaviour theBehaviour in itsComponents.OfType<MonoBehaviour>().ToList())
            {
                if (theBehaviour && !theBehaviour.isAwake && theBehaviour.gameObject.activeInHierarchy && IsUnder(theBehaviour.transform, theRoot))
                {
                    theBehaviour.isAwake = true;
                    Send(theBehaviour, "Awake");
                }
            }
        }

        private static bool IsUnder(Transform theTransform, GameObject theRoot)
        {
            while (theRoot && theTransform != null && theTransform.gameObject != theRoot)
            {
                theTransform = theTransform.parent;
            }
            return theTransform != null;
        }

        // .. one frame: input, clicks, Starts due, Updates, coroutines, LateUpdates
        public static void RunFrame()
        {
            Time.frameCount++;
            // Time advances by exactly 1/60 s per frame here, while in Unity it follows the real
            // frame time.
            Time.time = Time.frameCount * FrameTime;
            Time.deltaTime = FrameTime;
            Input.NextFrame(itsPressedButtons, itsMouseButtons);
            itsPressedButtons.Clear();
            Click();

            List<MonoBehaviour> theBehaviours = itsComponents.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                if (!theBehaviour.isStarted && IsRunning(theBehaviour))
                {
                    theBehaviour.isStarted = true;
                    if (Send(theBehaviour, "Start") is System.Collections.IEnumerator theRoutine)
                    {
                        theBehaviour.StartCoroutine(theRoutine);
                    }
                }
            }
            foreach (MonoBehaviour theBehaviour in theBehaviours.Where(b => b.isStarted && IsRunning(b)))
            {
                Send(theBehaviour, "Update");
            }
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                foreach (Coroutine theCoroutine in theBehaviour.itsCoroutines.ToList())
                {
                    if (theBehaviour.itsCoroutines.Contains(theCoroutine) && theBehaviour && theBehaviour.gameObject.activeInHierarchy && theCoroutine.IsDue())
                    {
                        theCoroutine.Step();
                        if (theCoroutine.isDone)
                        {
                            theBehaviour.itsCoroutines.Remove(theCoroutine);
                        }
                    }
                }
            }
            foreach (MonoBehaviour theBehaviour in theBehaviours.Where(b => b.isStarted && IsRunning(b)))
            {
                Send(theBehaviour, "LateUpdate");
            }
        }

        // frames for the given seconds, or until the game quits
        public static void Run(float theSeconds)
        {
            int theFrames = Mathf.RoundToInt(theSeconds / FrameTime);
            for (int i = 0; i < theFrames && !isQuit; i++)
            {
                RunFrame();
            }
        }

        private static bool IsRunning(MonoBehaviour theBehaviour)
        {
            return theBehaviour && theBehaviour.isAwake && theBehaviour.enabled && theBehaviour.gameObject.activeInHierarchy;
        }

        private static object Send(MonoBehaviour theTarget, string theMessage)
        {
            Type theType = theTarget.GetType();
            if (!itsMessages.TryGetValue((theType, theMessage), out MethodInfo theMethod))
            {
                for (Type theClass = theType; theMethod == null && theClass != typeof(MonoBehaviour); theClass = theClass.BaseType)
                {
                    theMethod = theClass.GetMethod(theMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                itsMessages[(theType, theMessage)] = theMethod;
            }
            return theMethod?.Invoke(theTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // .. the EventSystem's part: a left click reaches the first Button or Toggle on the object or its parents
        private static void Click()
        {
            // Unlike Unity's EventSystem, the pressed object is whatever PointAt set, with no
            // raycast, so UI in front of it does not block the click.
            if (Input.GetMouseButtonDown(0))
            {
                itsPressedObject = pointerObject;
            }
            if (Input.GetMouseButtonUp(0) && itsPressedObject && itsPressedObject == pointerObject && pointerObject.activeInHierarchy)
            {
                for (Transform theTransform = pointerObject.transform; theTransform != null; theTransform = theTransform.parent)
                {
                    Selectable theSelectable = theTransform.GetComponent<Selectable>();
                    if (theSelectable)
                    {
                        if (theSelectable.interactable && theSelectable.enabled)
                        {
                            theSelectable.Press();
                        }
                        break;
                    }
                }
            }
        }

        // .. the user's input, taken at the next frame
        public static void PressButton(string theName)
        {
            itsPressedButtons.Add(theName);
        }
        public static void PointAt(GameObject theObject)
        {
            pointerObject = theObject;
        }
        public static void SetMouseButton(int theButton, bool isDown)
        {
            itsMouseButtons[theButton] = isDown;
        }
        // the user drags the window to a size
        public static void ResizeWindow(int theWidth, int theHeight)
        {
            Screen.SetResolution(theWidth, theHeight, false);
        }

        // .. what the host sees
        public static GameObject Find(string theName)
        {
            // Inactive objects are found too, unlike Unity's GameObject.Find, which finds only
            // active ones.
            return itsObjects.FirstOrDefault(o => o && o.name == theName);
        }
        // the clips started since the last call
        public static List<string> TakeSounds()
        {
            List<string> theSounds = itsStartedClips.ToList();
            itsStartedClips.Clear();
            return theSounds;
        }
    }
}
