// A plain stand-in for the Unity engine's value types and settings: only the members that the
// scripts and the example call.
namespace UnityEngine
{
    /// <summary>
    /// In Unity, Vector2 also has arithmetic operators, constants and Equals; this stub has only
    /// the fields and the conversions to and from Vector3.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 vector) => new Vector3(vector.x, vector.y, 0);
        public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 vector, float factor) => new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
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

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Mathf
    {
        public static float Sqrt(float value) => (float)System.Math.Sqrt(value);
    }

    public static class QualitySettings
    {
        /// <summary>
        /// In this stub the field is only stored and changes nothing, unlike Unity, where setting
        /// it ties the frames to the display's refresh.
        /// </summary>
        public static int vSyncCount;
    }

    public static class Application
    {
        /// <summary>
        /// Likewise only stored here; in Unity it sets the frame rate the game aims for.
        /// </summary>
        public static int targetFrameRate;
    }

    /// <summary>A blank placeholder picture, known by its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Draws nothing; it only holds what would be drawn.</summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool enabled = true;
    }
}
