using System.Drawing;

namespace raspPatch
{
    /// <summary>
    /// A Color kept as plain A, R, G and B values, so it round-trips through the settings file.
    /// </summary>
    public class SerializableColor
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static explicit operator SerializableColor(Color color)
        {
            return new SerializableColor { A = color.A, R = color.R, G = color.G, B = color.B };
        }

        public static implicit operator Color(SerializableColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
