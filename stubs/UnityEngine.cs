// A plain stand-in for the Unity engine, the scripts' host, which is not here and is not rebuilt:
// only the members that the scripts call and that the example needs to play the host's part.
// It draws no pixels: each DrawTexture call is recorded in GUI.draws, which the host reads and clears.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        public static void Destroy(Object obj)
        {
            // Takes effect at once, unlike Unity, which destroys the object after the current
            // frame's Update loop.
            obj.destroyed = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object obj)
        {
            return (object)obj == null || obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // Set by the host.
    public static class Screen
    {
        public static int width;
        public static int height;
    }

    // Set by the host.
    public static class Time
    {
        public static float deltaTime;
    }

    public static class GUI
    {
        // Each draw's rectangle and texture, with the colour's alpha where the call takes a colour.
        public static readonly List<(Rect position, Texture image, float? alpha)> draws = new List<(Rect, Texture, float?)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            draws.Add((position, image, null));
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
        {
            // Ignores sourceRect, the borders and the colour's rgb, all of which Unity uses in
            // drawing.
            GUI.draws.Add((screenRect, texture, color.a));
        }
    }
}
