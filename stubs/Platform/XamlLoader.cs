// Stand-in for Silverlight's run-time XAML parser behind Application.LoadComponent: builds the
// tree of stand-in objects; layout, styles, theme resources and attached properties are passed over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] PresentationNamespaces =
            { "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media", "System.Windows" };

        /// <summary>Fills the component (the root element) from the XAML embedded in its assembly.</summary>
        internal static void Load(object component, string resourceName)
        {
            XElement root = Read(component.GetType().Assembly, resourceName)
                ?? throw new ArgumentException("No XAML resource " + resourceName);
            var names = new Dictionary<string, object>();
            var bindings = new List<Action>();
            Fill(component, root, component, names, bindings);
            if (component is FrameworkElement element) element.NameScope = names;
            bindings.ForEach(bind => bind());
        }

        /// <summary>The x:Class type of a XAML resource, or null when there is no such resource.</summary>
        internal static Type ClassOf(Assembly assembly, string resourceName)
        {
            XElement root = Read(assembly, resourceName);
            return root == null ? null : assembly.GetType((string)root.Attribute(X + "Class"));
        }

        private static XElement Read(Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
                return stream == null ? null : XElement.Load(stream);
        }

        private static void Fill(object target, XElement element, object component, Dictionary<string, object> names, List<Action> bindings)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (attribute.IsNamespaceDeclaration || name.Contains('.')) continue;
                if (attribute.Name.Namespace == X)
                {
                    if (name != "Name") continue;
                    names[value] = target;
                    if (target is FrameworkElement named) named.Name = value;
                    continue;
                }
                EventInfo ev = type.GetEvent(name);
                if (ev != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component, handler));
                    continue;
                }
                PropertyInfo property = type.GetProperty(name);
                // An attribute that names no public settable property is passed over;
                // Silverlight's parser throws a XamlParseException for an unknown attribute.
                if (property?.SetMethod == null || !property.SetMethod.IsPublic) continue;
                if (value.StartsWith("{StaticResource "))
                {
                    // Only the application's resources are searched, and a missing key leaves the
                    // property unset; Silverlight also searches the elements' own resources and
                    // fails the parse when the key is not found.
                    if (Application.Current.Resources.TryGetValue(value.Substring(16).TrimEnd('}').Trim(), out object resource))
                        property.SetValue(target, resource);
                }
                else if (value.StartsWith("{Binding"))
                    bindings.Add(() => Bind(target, property, value, names));
                else
                    property.SetValue(target, ConvertTo(value, property.PropertyType));
            }

            // Text nodes are never read, so text written between tags is dropped; Silverlight's
            // parser turns it into the element's content.
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot >= 0)
                {
                    PropertyInfo property = type.GetProperty(name.Substring(dot + 1));
                    if (property == null) continue;
                    foreach (XElement item in child.Elements())
                    {
                        object made = Create(item, component, names, bindings);
                        object current = property.GetValue(target);
                        if (current is IDictionary dictionary) dictionary.Add((string)item.Attribute(X + "Key"), made);
                        else if (current is IList list && !property.CanWrite) list.Add(made);
                        else property.SetValue(target, made);
                    }
                    continue;
                }
                object content = Create(child, component, names, bindings);
                if (target is Panel panel) panel.Children.Add((UIElement)content);
                else if (target is ContentControl control) control.Content = content;
                else if (target is ApplicationBar bar) bar.Buttons.Add(content);
                else throw new NotSupportedException(type.Name + " cannot hold " + name);
            }
        }

        private static object Create(XElement element, object component, Dictionary<string, object> names, List<Action> bindings)
        {
            object made = Activator.CreateInstance(TypeOf(element.Name, component.GetType().Assembly));
            Fill(made, element, component, names, bindings);
            return made;
        }

        private static Type TypeOf(XName name, Assembly componentAssembly)
        {
            Assembly platform = typeof(XamlLoader).Assembly;
            string ns = name.NamespaceName;
            IEnumerable<Type> found = ns.StartsWith("clr-namespace:")
                ? new[] { platform, componentAssembly }.Select(a => a.GetType(ns.Substring(14).Split(';')[0] + "." + name.LocalName))
                : PresentationNamespaces.Select(n => platform.GetType(n + "." + name.LocalName));
            return found.FirstOrDefault(t => t != null) ?? throw new NotSupportedException("Unknown XAML element " + name);
        }

        /// <summary>One-way {Binding Path, ElementName=..., Converter={StaticResource ...}}.</summary>
        private static void Bind(object target, PropertyInfo property, string markup, Dictionary<string, object> names)
        {
            string path = Regex.Match(markup, @"^\{Binding\s+(?:Path=)?(\w+)").Groups[1].Value;
            // Markup without ElementName looks up the empty name and throws KeyNotFoundException;
            // Silverlight binds such a path to the DataContext.
            var source = (DependencyObject)names[Regex.Match(markup, @"ElementName=(\w+)").Groups[1].Value];
            Match converterKey = Regex.Match(markup, @"Converter=\{StaticResource\s+(\w+)\}");
            var converter = converterKey.Success ? (IValueConverter)Application.Current.Resources[converterKey.Groups[1].Value] : null;
            PropertyInfo sourceProperty = source.GetType().GetProperty(path);
            Action update = () =>
            {
                object value = sourceProperty.GetValue(source);
                if (converter != null) value = converter.Convert(value, property.PropertyType, null, CultureInfo.CurrentCulture);
                property.SetValue(target, property.PropertyType == typeof(string) ? Convert.ToString(value) : value);
            };
            source.PropertyChanged += changed => { if (changed == path) update(); };
            update();
        }

        private static object ConvertTo(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type == typeof(Uri)) return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type.IsEnum) return Enum.Parse(type, value);
            // Text meant for a Brush, Point or Geometry property throws InvalidCastException here,
            // since these types implement no IConvertible; Silverlight's parser converts such text
            // into objects.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
