// Stand-in for Silverlight's System.Windows core (Application, elements, MessageBox, resources,
// bindings' converter type, navigation types) as the app calls them; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>A new application is a new process on the phone: no frame handlers, settings re-read.</summary>
        public Application()
        {
            Current = this;
            CompositionTarget.Reset();
            System.IO.IsolatedStorage.IsolatedStorageSettings.Reset();
        }

        /// <summary>Opens a content file of the app's output folder; null when it is missing.</summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path), null) : null;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string uri = resourceLocator.OriginalString;
            XamlLoader.Load(component, uri.Substring(uri.IndexOf("component/") + 10));
        }

        /// <summary>Returns true when a handler marked the exception handled.</summary>
        internal bool OnUnhandledException(Exception ex)
        {
            var e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum Visibility { Visible, Collapsed }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class DependencyObject
    {
        /// <summary>Raised with the property's name; one-way bindings listen to it.</summary>
        internal event Action<string> PropertyChanged;
        /// <summary>
        /// Only Slider.Value raises this, so a binding here follows no other property; in
        /// Silverlight each dependency property notifies its bindings.
        /// </summary>
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(name);
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope = new Dictionary<string, object>();
        public string Name { get; set; }
        public DependencyObject Parent { get; internal set; }
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Only the root of a loaded XAML file holds names, so FindName on any other element
        /// returns null; Silverlight searches the namescope that the element belongs to.
        /// </summary>
        public object FindName(string name) => NameScope.TryGetValue(name, out object found) ? found : null;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public enum MessageBoxResult { None = 0, OK = 1 }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the text and returns OK at once; the phone's message box blocks until the user
        /// dismisses it.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine("MessageBox: " + messageBoxText.Replace("\r\n", " "));
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        /// <summary>
        /// The content type is dropped; Silverlight's class keeps it in a ContentType property.
        /// </summary>
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; }
        public Stream Stream { get; }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Navigation
{
    using Microsoft.Phone.Controls;

    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame frame;
        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
        public void GoBack() => frame.GoBack();
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri) { Content = content; Uri = uri; }
        public object Content { get; }
        public Uri Uri { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception) { Uri = uri; Exception = exception; }
        public Uri Uri { get; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }
}
