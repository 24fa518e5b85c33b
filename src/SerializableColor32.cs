/*
 * Stores an RGBA color as four public bytes in a serializable class, with implicit conversions to
 * Unity's Color32 and from Color.
 */
namespace RoadColorChanger
{
    using UnityEngine;

    [System.Serializable]
    public class SerializableColor32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public SerializableColor32()
        {
        }

        /// <summary>
        /// Each int is cast to byte without a range check, so in an unchecked context 300 becomes
        /// 44 and -1 becomes 255.
        /// </summary>
        public SerializableColor32(int _r, int _g, int _b, int _a)
        {
            this.r = (byte)_r;
            this.g = (byte)_g;
            this.b = (byte)_b;
            this.a = (byte)_a;
        }

        public SerializableColor32(Color32 color)
        {
            this.r = color.r;
            this.g = color.g;
            this.b = color.b;
            this.a = color.a;
        }

        public static implicit operator Color32(SerializableColor32 color) =>
            new Color32(color.r, color.g, color.b, color.a);

        /// <summary>
        /// The Color passes through Unity's conversion to Color32 before the Color32 constructor
        /// copies its channels.
        /// </summary>
        public static implicit operator SerializableColor32(Color color) =>
            new SerializableColor32(color);
    }
}
