// Stands in for the Windows Phone 7 runtime's controls, panels and shapes: their state and events, drawn by nobody.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : UIElement
    {
        public Control() { IsEnabled = true; }
        public bool IsEnabled { get; set; }
        public Brush Background { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : base.VisualChildren; }
        }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal override void Tap()
        {
            if (IsEnabled && Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    // Checking one first unchecks the others in its panel, then raises its Checked
    public class RadioButton : ContentControl
    {
        bool? isChecked = false;

        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value == isChecked)
                    return;
                if (value == true)
                {
                    foreach (RadioButton other in ((Panel)Parent).Children.OfType<RadioButton>().Where(r => r != this))
                        other.IsChecked = false;
                }
                isChecked = value;
                EventHandler<RoutedEventArgs> changed = value == true ? Checked : Unchecked;
                if (changed != null)
                    changed(this, new RoutedEventArgs());
            }
        }

        internal override void Tap()
        {
            IsChecked = true;
        }
    }

    // Value is kept within Minimum..Maximum
    public class Slider : Control
    {
        double value;

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        /// <summary>
        /// Unlike the runtime, whose ValueChanged args also carry OldValue, the args here carry
        /// only NewValue.
        /// </summary>
        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ValueChanged;

        public double Value
        {
            get { return value; }
            set
            {
                double old = this.value;
                // The clamp happens only when Value is set; changing Minimum or Maximum afterwards
                // leaves Value outside the range here, where the runtime coerces it.
                this.value = Math.Max(Minimum, Math.Min(Maximum, value));
                if (this.value != old && ValueChanged != null)
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(this.value));
            }
        }
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class Border : UIElement
    {
        public UIElement Child { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Child == null ? base.VisualChildren : new[] { Child }; }
        }
    }

    public class Panel : UIElement
    {
        public Panel() { Children = new List<UIElement>(); }
        public List<UIElement> Children { get; private set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Children; }
        }
    }

    public class StackPanel : Panel { }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length) { element.left = length; }
        public static void SetTop(UIElement element, double length) { element.top = length; }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : UIElement
    {
        public Brush Fill { get; set; }
    }
}
