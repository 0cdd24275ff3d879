// Stand-in for the phone that runs the app: it makes App, raises Launching, navigates the
// RootFrame to the manifest's default page, draws frames and delivers taps and slides as the phone
// does; `show` prints the current page as text, since nothing is rendered here.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using SignalClockPh111;

namespace Host
{
    public class PhoneHost
    {
        public App App { get; private set; }
        public PhoneApplicationPage Page => (PhoneApplicationPage)App.RootFrame.Content;

        public void Start()
        {
            App = new App();
            PhoneApplicationService.Current.OnLaunching();
            string manifest = System.IO.Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml");
            string page = (string)XDocument.Load(manifest).Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage");
            App.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
            CompositionTarget.OnRendering();
        }

        public void Close() => PhoneApplicationService.Current.OnClosing();

        /// <summary>Runs one command line: tap NAME, slide NAME VALUE, wait SECONDS or show.</summary>
        public void Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "tap" when words.Length == 2: Tap(words[1]); break;
                case "slide" when words.Length == 3: Slide(words[1], double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "wait" when words.Length == 2: Wait(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show" when words.Length == 1: Console.Write(Show()); break;
                default: Console.WriteLine("Commands: tap NAME | slide NAME VALUE | wait SECONDS | show"); break;
            }
        }

        /// <summary>A Button, CheckBox or RadioButton by x:Name, or an app-bar button by its Text.</summary>
        public void Tap(string name)
        {
            object target = Page.FindName(name)
                ?? Page.ApplicationBar?.Buttons.OfType<ApplicationBarIconButton>().FirstOrDefault(b => b.Text == name)
                ?? throw new ArgumentException("Nothing named " + name + " on " + Page.GetType().Name);
            if (target is ApplicationBarIconButton barButton)
            {
                if (barButton.IsEnabled) barButton.OnClick();
                else Console.WriteLine("(" + name + " is disabled: the tap did nothing)");
                return;
            }
            // Only collapsed or disabled ancestors block the input here; on the phone a tap also
            // misses an element with IsHitTestVisible off or one covered by another element.
            if (!Reachable((UIElement)target, name)) return;
            switch (target)
            {
                case Button button: button.OnClick(); break;
                case RadioButton radio:
                    // Unchecks every radio button on the page that has the same GroupName, so
                    // buttons with no GroupName form one page-wide group; on the phone,
                    // Silverlight groups radio buttons without a GroupName by their shared parent.
                    foreach (RadioButton other in Elements(Page).OfType<RadioButton>().Where(r => r.GroupName == radio.GroupName))
                        other.IsChecked = false;
                    radio.IsChecked = true;
                    break;
                case CheckBox check: check.IsChecked = check.IsChecked != true; break;
                default: throw new ArgumentException(name + " is not a button");
            }
        }

        public void Slide(string name, double value)
        {
            var slider = Page.FindName(name) as Slider ?? throw new ArgumentException("No slider " + name);
            // The value is set in one step and clamped by the slider; a finger on the phone drags
            // the thumb through the values in between, raising several changes.
            if (Reachable(slider, name)) slider.Value = value;
        }

        /// <summary>Draws frames for that long, in real time.</summary>
        public void Wait(double seconds)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                CompositionTarget.OnRendering();
                Thread.Sleep(15);
            }
        }

        /// <summary>The current page, one line an element, then its app-bar buttons.</summary>
        public string Show()
        {
            var text = new StringBuilder();
            Write(text, Page, 0);
            foreach (ApplicationBarIconButton button in Page.ApplicationBar?.Buttons ?? new object[0])
                text.AppendLine("app bar: " + button.Text + " " + button.IconUri + (button.IsEnabled ? "" : " disabled"));
            return text.ToString();
        }

        /// <summary>Taps reach nothing collapsed or inside a disabled control, the page included.</summary>
        private static bool Reachable(UIElement element, string name)
        {
            for (DependencyObject at = element; at != null; at = (at as FrameworkElement)?.Parent)
            {
                if (at is Control control && !control.IsEnabled || at is UIElement shown && shown.Visibility == Visibility.Collapsed)
                {
                    Console.WriteLine("(" + name + " is disabled or hidden: the input did nothing)");
                    return false;
                }
            }
            return true;
        }

        private static UIElement[] Children(UIElement element) => element switch
        {
            Panel panel => panel.Children.ToArray(),
            ContentControl { Content: UIElement content } => new[] { content },
            _ => new UIElement[0],
        };

        private static System.Collections.Generic.IEnumerable<UIElement> Elements(UIElement element) =>
            new[] { element }.Concat(Children(element).SelectMany(Elements));

        private static void Write(StringBuilder text, UIElement element, int depth)
        {
            var line = new StringBuilder(new string(' ', depth * 2) + element.GetType().Name);
            if (element is FrameworkElement { Name: not null } named) line.Append(" " + named.Name);
            switch (element)
            {
                case TextBlock block: line.Append(" Text=\"" + block.Text?.Replace("\r\n", " ") + "\"" + Brush(" Foreground", block.Foreground)); break;
                case TextBox box: line.Append(" Text=\"" + box.Text + "\"" + (box.IsReadOnly ? " read-only" : "")); break;
                case Slider slider: line.Append(" Value=" + slider.Value); break;
                case ToggleButton toggle: line.Append(" Content=\"" + toggle.Content + "\" IsChecked=" + toggle.IsChecked); break;
                case ContentControl { Content: string content }: line.Append(" Content=\"" + content + "\""); break;
                case Shape shape:
                    line.Append(Brush(" Fill", shape.Fill) + Brush(" Stroke", shape.Stroke));
                    if (shape is Path { Data: PathGeometry geometry })
                        foreach (PathFigure figure in geometry.Figures)
                            line.Append(" M" + Point(figure.StartPoint) + string.Concat(figure.Segments.OfType<QuadraticBezierSegment>()
                                .Select(q => " Q" + Point(q.Point1) + " " + Point(q.Point2))));
                    break;
            }
            if (element.Visibility == Visibility.Collapsed) line.Append(" Collapsed");
            if (element is Control { IsEnabled: false }) line.Append(" disabled");
            if (element.RenderTransform is ScaleTransform scale) line.Append($" Scale={scale.ScaleX}x{scale.ScaleY}");
            text.AppendLine(line.ToString());
            foreach (UIElement child in Children(element)) Write(text, child, depth + 1);
        }

        private static string Point(System.Windows.Point p) => FormattableString.Invariant($"{p.X:0.#},{p.Y:0.#}");

        private static string Brush(string label, Brush brush) => brush switch
        {
            SolidColorBrush solid => label + "=" + solid.Color,
            LinearGradientBrush gradient => label + "=" + string.Join(" ", gradient.GradientStops.Select(s => s.Color + "@" + s.Offset)),
            _ => "",
        };
    }
}
