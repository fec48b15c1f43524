/*
 * Converts colors between WPF and System.Drawing by copying the alpha, red, green and blue bytes
 * one to one, in both directions.
 */
using System.Windows.Media;
using FormsColor = System.Drawing.Color;

namespace PerspectiveAdjustment
{
    public static class Extensions
    {
        public static FormsColor ToFormsColor(this Color wpfColor)
        {
            return FormsColor.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
        }

        public static Color ToWpfColor(this FormsColor formsColor)
        {
            return Color.FromArgb(formsColor.A, formsColor.R, formsColor.G, formsColor.B);
        }
    }
}
