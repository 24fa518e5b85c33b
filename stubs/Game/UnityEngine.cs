// Stand-in for the game engine's UnityEngine API: only the members that the mod and the host call.
using System.Collections.Generic;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();

        public string name;

        public Object()
        {
            all.Add(this);
        }

        /// <summary>
        /// Only null gives false in this stub. In Unity, a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().ToArray();
    }

    public static class Debug
    {
        public static void LogWarning(object message) => System.Console.Error.WriteLine("Warning: " + message);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

        static byte ToByte(float value) => (byte)System.Math.Round(System.Math.Max(0f, System.Math.Min(1f, value)) * 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f) { a = c.a / 255f };

        /// <summary>
        /// Unity prints this as RGBA(r, g, b, a). This stub leaves out the prefix.
        /// </summary>
        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    public enum TextureFormat
    {
        DXT5
    }

    public enum FilterMode
    {
        Trilinear
    }

    public class Texture : Object
    {
        public int width, height, anisoLevel;
        public FilterMode filterMode;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        /// <summary>
        /// Here, out-of-range coordinates throw or read another row. Unity clamps or wraps them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>Decodes a PNG or JPEG and takes its size and pixels; row 0 is the bottom row.</summary>
        public bool LoadImage(byte[] data)
        {
            var image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            var d = image.Data;
            for (var i = 0; i < pixels.Length; i++)
            {
                var row = height - 1 - i / width;
                var p = (row * width + i % width) * 4;
                pixels[i] = new Color32(d[p], d[p + 1], d[p + 2], d[p + 3]);
            }
            return true;
        }

        /// <summary>
        /// This is empty in the stub. Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public void Compress(bool highQuality)
        {
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture texture) => textures[name] = texture;

        public Texture GetTexture(string name) => textures.TryGetValue(name, out var texture) ? texture : null;
    }
}
