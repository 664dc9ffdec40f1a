// Stands in for the Windows Phone 7 runtime's System.Windows: the application, the elements' common part and the
// plain values they use. It draws nothing: state lives in properties, and the host prints it.
// Layout, for hit testing: an element's box stands at the sum of Canvas.Left and Canvas.Top over it and its
// parents, Width by Height in size; a Canvas on the phone lays its children out the same way.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Interop;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) : this() { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T newValue) { NewValue = newValue; }
        public T NewValue { get; private set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    public class Style
    {
        public Style() { Setters = new List<Setter>(); }
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; private set; }
    }

    public class UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
        internal double left, top;
        Style style;

        public UIElement() { Resources = new ResourceDictionary(); }

        public string Name { get; set; }
        public UIElement Parent { get; internal set; }
        public Visibility Visibility { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ResourceDictionary Resources { get; private set; }
        public event EventHandler<MouseButtonEventArgs> MouseLeftButtonUp;

        // Setting a Style applies its setters
        public Style Style
        {
            get { return style; }
            set
            {
                style = value;
                foreach (Setter s in value.Setters)
                {
                    PropertyInfo p = GetType().GetProperty(s.Property);
                    // A setter overwrites the property outright, so it beats any value set before
                    // the Style. On the phone, a locally set value always wins over a style's
                    // setter.
                    p.SetValue(this, Xaml.Convert(s.Value, p.PropertyType, this));
                }
            }
        }

        // Finds an x:Name of the XAML that this element was loaded from
        public object FindName(string name)
        {
            object found;
            names.TryGetValue(name, out found);
            return found;
        }

        internal Rect Bounds
        {
            get
            {
                Rect origin = Parent == null ? new Rect() : Parent.Bounds;
                return new Rect(origin.X + left, origin.Y + top, Width, Height);
            }
        }

        // Whether a finger can reach it: neither it nor a parent is Collapsed
        internal bool Shows
        {
            get { return Visibility == Visibility.Visible && (Parent == null || Parent.Shows); }
        }

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return new UIElement[0]; }
        }

        // What a finger lifted from it does besides the touch frames
        internal virtual void Tap()
        {
            if (MouseLeftButtonUp != null)
                MouseLeftButtonUp(this, new MouseButtonEventArgs());
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            // The phone's theme; the host sets Collapsed for the light one
            Resources["PhoneDarkThemeVisibility"] = Visibility.Visible;
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Reads the XAML that stands at the resource's path into component
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            new Xaml(component).Fill(component, Xaml.Read(component.GetType().Assembly, resourceLocator));
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost() { Settings = new Settings(); }
        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

// Namespaces that the project's files name but take nothing from
namespace System.Windows.Documents { }
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }
