// Stand-in for the Unity engine: Time, Input, Screen, Camera, Application, PlayerPrefs, audio, cursor, textures
// and sprites. Only the members that the game's scripts and the player call; EngineHost drives them. No rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static HashSet<string> itsButtonsDown = new HashSet<string>();
        private static readonly bool[] itsHeld = new bool[3];
        private static readonly bool[] itsWasHeld = new bool[3];

        /// <summary>
        /// Never set, so it always stays at zero, unlike Unity, which reports the pointer position
        /// in pixels.
        /// </summary>
        public static Vector3 mousePosition { get; }

        public static bool GetButtonDown(string theName)
        {
            return itsButtonsDown.Contains(theName);
        }
        public static bool GetMouseButton(int theButton)
        {
            return itsHeld[theButton];
        }
        public static bool GetMouseButtonDown(int theButton)
        {
            return itsHeld[theButton] && !itsWasHeld[theButton];
        }
        public static bool GetMouseButtonUp(int theButton)
        {
            return !itsHeld[theButton] && itsWasHeld[theButton];
        }

        internal static void NextFrame(HashSet<string> theButtonsDown, bool[] theMouseButtons)
        {
            itsButtonsDown = new HashSet<string>(theButtonsDown);
            Array.Copy(itsHeld, itsWasHeld, 3);
            Array.Copy(theMouseButtons, itsHeld, 3);
        }
        internal static void Clear()
        {
            itsButtonsDown.Clear();
            Array.Clear(itsHeld);
            Array.Clear(itsWasHeld);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        // the desktop
        public static Resolution currentResolution
        {
            // A fixed size, unlike Unity, which reports the actual desktop resolution.
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        /// <summary>
        /// The size changes at once, and width and height stay 0 until this is called; Unity
        /// applies the switch when the current frame finishes.
        /// </summary>
        public static void SetResolution(int theWidth, int theHeight, bool isFullScreen)
        {
            width = theWidth;
            height = theHeight;
            fullScreen = isFullScreen;
        }
    }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; }

        // the first live camera tagged MainCamera
        public static Camera main
        {
            get
            {
                return EngineHost.itsComponents.OfType<Camera>().FirstOrDefault(c => c && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
            }
        }
    }

    public static class Application
    {
        public static string version { get; internal set; }
        public static bool isEditor
        {
            // Always false, whereas Unity gives true when running in the editor.
            get { return false; }
        }
        public static string persistentDataPath { get; internal set; }

        public static void Quit()
        {
            EngineHost.isQuit = true;
        }
    }

    // kept in a file under the data folder, so a setting survives a restart
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> itsValues;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        public static int GetInt(string theKey, int theDefault)
        {
            return Values().TryGetValue(theKey, out int theValue) ? theValue : theDefault;
        }

        public static void SetInt(string theKey, int theValue)
        {
            Values()[theKey] = theValue;
            // Every SetInt rewrites a text file here; Unity keeps the values in platform storage
            // and writes them on Save or on quit.
            File.WriteAllLines(FilePath, itsValues.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, int> Values()
        {
            if (itsValues == null)
            {
                itsValues = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                {
                    foreach (string[] thePair in File.ReadAllLines(FilePath).Select(l => l.Split('=')))
                    {
                        itsValues[thePair[0]] = int.Parse(thePair[1]);
                    }
                }
            }
            return itsValues;
        }

        internal static void Clear()
        {
            itsValues = null;
        }
    }

    // .. audio: nothing is heard; EngineHost keeps the names of the clips started
    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, whereas in Unity it turns false once a clip without
            // loop has ended.
            isPlaying = true;
            EngineHost.itsStartedClips.Add(clip.name);
        }
        public void Stop()
        {
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip theClip, float theVolumeScale)
        {
            EngineHost.itsStartedClips.Add(theClip.name);
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static void SetCursor(Texture2D theTexture, Vector2 theHotspot, CursorMode theMode)
        {
            EngineHost.cursor = theTexture;
        }
    }

    // .. textures and sprites
    public enum TextureFormat { RGBA32 }

    public enum SpriteMeshType { FullRect }

    public class Texture2D : Object
    {
        private Color32[] itsPixels;

        public Texture2D(int theWidth, int theHeight)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color32[theWidth * theHeight];
        }
        public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool isMipChain) : this(theWidth, theHeight) { }

        public int width { get; }
        public int height { get; }

        public Color32[] GetPixels32()
        {
            return (Color32[])itsPixels.Clone();
        }
        public void SetPixels32(Color32[] thePixels)
        {
            itsPixels = (Color32[])thePixels.Clone();
        }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType)
        {
            return Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType, Vector4.zero);
        }
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder)
        {
            if (theRect.x < 0 || theRect.y < 0 || theTexture.width < theRect.x + theRect.width || theTexture.height < theRect.y + theRect.height)
            {
                throw new ArgumentException("Could not create sprite: the rect is outside the texture");
            }
            return new Sprite { texture = theTexture, rect = theRect };
        }
    }
}
