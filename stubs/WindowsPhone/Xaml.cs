// Stands in for the phone runtime's XAML parser, which Application.LoadComponent runs. Elements become the
// stand-in's types; attributes set properties, converted to the property's type ({StaticResource key} is found up
// the tree, then in the application's Resources); an attribute that names an event hooks the root object's method
// of that name; x:Name goes into the root's name scope; property elements and content (Children, Content, Child,
// GradientStops, Setters) fill a list, a dictionary (by x:Key) or the property itself.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] Presentation = { "System.Windows", "System.Windows.Controls", "System.Windows.Media", "System.Windows.Shapes" };
        static readonly string[] ContentProperties = { "Children", "Content", "Child", "GradientStops", "Setters" };
        readonly object root;

        internal Xaml(object root) { this.root = root; }

        // The XAML that stands at the path in the assembly, or null where none does
        internal static XElement Read(Assembly assembly, Uri path)
        {
            Stream stream = assembly.GetManifestResourceStream(path.OriginalString.TrimStart('/'));
            return stream == null ? null : XElement.Load(stream);
        }

        // The presentation namespace maps to the stand-in's System.Windows namespaces; a prefix to its clr-namespace
        static Type TypeOf(XName name)
        {
            string ns = name.NamespaceName.StartsWith("clr-namespace:") ? name.NamespaceName.Substring(14).Split(';')[0] : null;
            return typeof(Xaml).Assembly.GetTypes().First(t => t.Name == name.LocalName
                && (ns == null ? Presentation.Contains(t.Namespace) : t.Namespace == ns));
        }

        internal void Fill(object target, XElement element)
        {
            foreach (XAttribute a in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != X))
            {
                string[] name = a.Name.LocalName.Split('.');
                EventInfo ev = target.GetType().GetEvent(name[0]);
                if (name.Length == 2)
                {
                    // An attached property, such as Canvas.Left
                    MethodInfo set = TypeOf(name[0]).GetMethod("Set" + name[1]);
                    set.Invoke(null, new[] { target, Convert(a.Value, set.GetParameters()[1].ParameterType, target as UIElement) });
                }
                else if (ev != null)
                {
                    MethodInfo handler = root.GetType().GetMethod(a.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, handler));
                }
                else
                {
                    PropertyInfo p = target.GetType().GetProperty(name[0]);
                    p.SetValue(target, Convert(a.Value, p.PropertyType, target as UIElement));
                }
            }

            string xName = (string)element.Attribute(X + "Name");
            if (xName != null)
            {
                ((UIElement)target).Name = xName;
                ((UIElement)root).names[xName] = target;
            }

            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    foreach (XElement value in child.Elements())
                        Add(target, name[1], value);
                }
                else
                {
                    Add(target, ContentProperties.First(n => target.GetType().GetProperty(n) != null), child);
                }
            }
        }

        void Add(object target, string property, XElement element)
        {
            object value = Activator.CreateInstance(TypeOf(element.Name));
            if (value is UIElement)
                ((UIElement)value).Parent = target as UIElement;
            Fill(value, element);

            PropertyInfo p = target.GetType().GetProperty(property);
            object current = p.GetValue(target);
            if (current is IDictionary)
                ((IDictionary)current).Add((string)element.Attribute(X + "Key"), value);
            else if (current is IList)
                ((IList)current).Add(value);
            else
                p.SetValue(target, value);
        }

        internal static object Convert(object value, Type type, UIElement scope)
        {
            string s = value as string;
            if (s == null)
                return value;
            if (s.StartsWith("{StaticResource "))
                return Resource(s.Substring(16).TrimEnd('}'), scope);
            if (type == typeof(object) || type == typeof(string))
                return s;

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, s);
            if (type == typeof(Type))
                return TypeOf(s);
            if (type == typeof(Color))
                return typeof(Colors).GetProperty(s).GetValue(null);
            if (type == typeof(Brush))
                return new SolidColorBrush { Color = (Color)Convert(s, typeof(Color), scope) };
            // Only plain numbers, booleans and the like parse here. Unlike the phone, where Width
            // or Height "Auto" becomes NaN, "Auto" throws in this stub.
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        static object Resource(string key, UIElement scope)
        {
            for (UIElement e = scope; e != null; e = e.Parent)
            {
                if (e.Resources.ContainsKey(key))
                    return e.Resources[key];
            }
            return Application.Current.Resources[key];
        }
    }
}
