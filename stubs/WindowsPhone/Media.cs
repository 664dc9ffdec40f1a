// Stands in for the Windows Phone 7 runtime's System.Windows.Media: colours and brushes as plain values, and the
// hit test, which works from the layout rule in Windows.cs.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public Color Color { get; set; }
    }

    public class GradientStop
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class LinearGradientBrush : Brush
    {
        public LinearGradientBrush()
        {
            EndPoint = new Point(1, 1);
            GradientStops = new List<GradientStop>();
        }

        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public List<GradientStop> GradientStops { get; private set; }
    }

    public static class VisualTreeHelper
    {
        // The elements in subtree that show and whose boxes meet the rect, the topmost first
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Rect intersectingRect, UIElement subtree)
        {
            var found = new List<UIElement>();
            if (subtree.Visibility == Visibility.Collapsed)
                return found;
            foreach (UIElement child in subtree.VisualChildren.Reverse())
                found.AddRange(FindElementsInHostCoordinates(intersectingRect, child));

            Rect r = intersectingRect, b = subtree.Bounds;
            // Only the box from the layout rule is tested, edges included, and only Collapsed
            // hides an element; the runtime hit-tests what it has rendered.
            if (b.X <= r.X + r.Width && r.X <= b.X + b.Width && b.Y <= r.Y + r.Height && r.Y <= b.Y + b.Height)
                found.Add(subtree);
            return found;
        }
    }
}
