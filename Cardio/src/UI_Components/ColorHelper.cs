/*
 * Converts packed 0xRRGGBB integers to opaque WPF colors and builds either a solid brush or a
 * finely striped brush from one color.
 */
using System.Windows.Media;

namespace Cardio.UI_Components
{
    static class ColorHelper
    {
        public static Color GetColor(int color)
        {
            // For example, 0x5177D8 gives r=81, g=119, b=216; any bits above the low 24 are
            // ignored.
            var r = (byte) ((color & 0xff0000) >> 16);
            var g = (byte) ((color & 0x00ff00) >> 8);
            var b = (byte) ((color & 0x0000ff) >> 0);
            return Color.FromRgb(r,g,b);
        }
        public static Brush MakeBrush(Color color, bool gradient)
        {
            if (gradient == false)
            {
                return new SolidColorBrush(color);
            }

            var color2 = color;
            color2.A = 153;
            var p1 = new System.Windows.Point(0, 0);
            var p2 = new System.Windows.Point(3, 3);
            var gradientBrush = new LinearGradientBrush(color, color2, p1, p2);
            gradientBrush.SpreadMethod = GradientSpreadMethod.Repeat;
            gradientBrush.MappingMode = BrushMappingMode.Absolute;
            // With both stops at 0.5 the brush switches sharply instead of blending, so absolute
            // mapping over (0,0)-(3,3) with Repeat draws diagonal stripes that alternate between
            // the color and its alpha-153 copy.
            foreach (var gradientStop in gradientBrush.GradientStops)
            {
                gradientStop.Offset = 0.5;
            }

            return gradientBrush;
        }
    }
}
