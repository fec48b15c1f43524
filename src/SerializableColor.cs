using System;
using System.Windows.Media;

namespace PerspectiveAdjustment
{
    /// <summary>
    /// A colour kept as four plain bytes, so that DataContractSerializer can save it with the
    /// settings. It converts to and from the WPF Color without a cast.
    /// </summary>
    [Serializable]
    public struct SerializableColor
    {
        private byte _a;
        private byte _r;
        private byte _g;
        private byte _b;

        public static implicit operator SerializableColor(Color color)
        {
            return new SerializableColor { _a = color.A, _r = color.R, _g = color.G, _b = color.B };
        }

        public static implicit operator Color(SerializableColor color)
        {
            return Color.FromArgb(color._a, color._r, color._g, color._b);
        }

        /// <summary>
        /// The same #AARRGGBB text as Color.ToString(), which a binding turns into a brush.
        /// </summary>
        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", _a, _r, _g, _b);
        }
    }
}
