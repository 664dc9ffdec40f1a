// Stands in for the Windows Phone 7 runtime's touch input, and for its touch screen: Touch.Tap puts a finger on an
// element, as the host's tap command and the tests do.
using System.Collections.Generic;

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs { }

    public delegate void TouchFrameEventHandler(object sender, TouchFrameEventArgs e);

    public enum TouchAction { Down, Move, Up }

    public class TouchPoint
    {
        public Point Position { get; internal set; }
        public Size Size { get; internal set; }
        public TouchAction Action { get; internal set; }
    }

    public class TouchPointCollection : List<TouchPoint> { }

    // One finger's frame, at a point in the host's coordinates
    public class TouchFrameEventArgs : EventArgs
    {
        readonly Point at;
        readonly TouchAction action;

        internal TouchFrameEventArgs(Point at, TouchAction action) { this.at = at; this.action = action; }

        public TouchPointCollection GetTouchPoints(UIElement relativeTo)
        {
            Rect origin = relativeTo == null ? new Rect() : relativeTo.Bounds;
            return new TouchPointCollection { new TouchPoint { Position = new Point(at.X - origin.X, at.Y - origin.Y), Action = action } };
        }
    }

    public static class Touch
    {
        public static event TouchFrameEventHandler FrameReported;

        // A finger on the element: a frame Down, then one Up, at its centre, then the element's own event (a
        // Button's Click, a RadioButton checked, else MouseLeftButtonUp). False where the element doesn't show.
        public static bool Tap(UIElement element)
        {
            if (!element.Shows)
                return false;
            Rect box = element.Bounds;
            var centre = new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
            foreach (TouchAction action in new[] { TouchAction.Down, TouchAction.Up })
            {
                if (FrameReported != null)
                    FrameReported(null, new TouchFrameEventArgs(centre, action));
            }
            element.Tap();
            return true;
        }
    }
}
