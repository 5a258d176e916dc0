// Stand-in for the Unity engine: the value types and Mathf, with the members that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float theX, float theY)
        {
            x = theX;
            y = theY;
        }

        public static implicit operator Vector2(Vector3 theVector)
        {
            return new Vector2(theVector.x, theVector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float theX, float theY, float theZ)
        {
            x = theX;
            y = theY;
            z = theZ;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Vector4 zero
        {
            get { return new Vector4(); }
        }

        public void Set(float theX, float theY, float theZ, float theW)
        {
            x = theX;
            y = theY;
            z = theZ;
            w = theW;
        }
    }

    public struct Vector2Int : IEquatable<Vector2Int>
    {
        public int x;
        public int y;

        public Vector2Int(int theX, int theY)
        {
            x = theX;
            y = theY;
        }

        public int this[int theIndex]
        {
            // Any index other than 0 gives y here; Unity throws for an index other than 0 or 1.
            get { return theIndex == 0 ? x : y; }
        }

        public static bool operator ==(Vector2Int theLeft, Vector2Int theRight)
        {
            return theLeft.Equals(theRight);
        }
        public static bool operator !=(Vector2Int theLeft, Vector2Int theRight)
        {
            return !theLeft.Equals(theRight);
        }
        public bool Equals(Vector2Int theOther)
        {
            return x == theOther.x && y == theOther.y;
        }
        public override bool Equals(object theOther)
        {
            return theOther is Vector2Int theVector && Equals(theVector);
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }
    }

    public struct Rect : IEquatable<Rect>
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float theX, float theY, float theWidth, float theHeight)
        {
            x = theX;
            y = theY;
            width = theWidth;
            height = theHeight;
        }

        public static bool operator ==(Rect theLeft, Rect theRight)
        {
            return theLeft.Equals(theRight);
        }
        public static bool operator !=(Rect theLeft, Rect theRight)
        {
            return !theLeft.Equals(theRight);
        }
        public bool Equals(Rect theOther)
        {
            return x == theOther.x && y == theOther.y && width == theOther.width && height == theOther.height;
        }
        public override bool Equals(object theOther)
        {
            return theOther is Rect theRect && Equals(theRect);
        }
        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float theR, float theG, float theB, float theA)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color Lerp(Color theFrom, Color theTo, float theRate)
        {
            float t = Mathf.Clamp01(theRate);
            return new Color(Mathf.Lerp(theFrom.r, theTo.r, t), Mathf.Lerp(theFrom.g, theTo.g, t), Mathf.Lerp(theFrom.b, theTo.b, t), Mathf.Lerp(theFrom.a, theTo.a, t));
        }

        public static implicit operator Color(Color32 theColor)
        {
            return new Color(theColor.r / 255f, theColor.g / 255f, theColor.b / 255f, theColor.a / 255f);
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte theR, byte theG, byte theB, byte theA)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int theValue, int theMin, int theMax)
        {
            // Math.Clamp throws when theMin exceeds theMax, while Unity's Mathf.Clamp does not
            // throw in that case.
            return Math.Clamp(theValue, theMin, theMax);
        }
        public static float Clamp01(float theValue)
        {
            return Math.Clamp(theValue, 0f, 1f);
        }
        public static float Lerp(float theFrom, float theTo, float theRate)
        {
            return theFrom + (theTo - theFrom) * Clamp01(theRate);
        }
        public static float Min(float theLeft, float theRight)
        {
            return Math.Min(theLeft, theRight);
        }
        public static float Max(float theLeft, float theRight)
        {
            return Math.Max(theLeft, theRight);
        }
        public static float Pow(float theBase, float thePower)
        {
            return (float)Math.Pow(theBase, thePower);
        }
        public static float Log(float theValue, float theBase)
        {
            return (float)Math.Log(theValue, theBase);
        }
        public static int RoundToInt(float theValue)
        {
            return (int)Math.Round(theValue, MidpointRounding.ToEven);
        }
        public static int FloorToInt(float theValue)
        {
            return (int)Math.Floor(theValue);
        }
    }
}
