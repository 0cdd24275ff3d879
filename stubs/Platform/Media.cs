// Stand-in for Silverlight's System.Windows.Media and System.Windows.Shapes: brushes, geometry and
// shapes keep what the app sets (the host prints it); CompositionTarget.Rendering is raised by the
// host's frame loop.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public static class Colors
    {
        public static Color Black => Color.FromArgb(255, 0, 0, 0);
    }

    public class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class GradientStop : DependencyObject
    {
        public Color Color { get; set; }
        public double Offset { get; set; }
    }

    public class LinearGradientBrush : Brush
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public List<GradientStop> GradientStops { get; } = new List<GradientStop>();
    }

    public class Geometry : DependencyObject { }

    public class PathGeometry : Geometry
    {
        public List<PathFigure> Figures { get; } = new List<PathFigure>();
    }

    public class PathFigure : DependencyObject
    {
        public Point StartPoint { get; set; }
        public List<PathSegment> Segments { get; } = new List<PathSegment>();
    }

    public class PathSegment : DependencyObject { }

    public class QuadraticBezierSegment : PathSegment
    {
        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
    }

    public enum PenLineJoin { Miter, Bevel, Round }
    public enum PenLineCap { Flat, Square, Round, Triangle }

    public class Transform : DependencyObject { }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
    }

    public static class CompositionTarget
    {
        public static event EventHandler Rendering;
        /// <summary>
        /// Raised only when the host draws a frame, once at Start and repeatedly during wait, with
        /// EventArgs.Empty; on the phone it fires every frame by itself, and its arguments are a
        /// RenderingEventArgs carrying the rendering time.
        /// </summary>
        internal static void OnRendering() => Rendering?.Invoke(null, EventArgs.Empty);
        internal static void Reset() => Rendering = null;
    }
}

namespace System.Windows.Media.Animation
{
    // Named by a using directive of ColorSetting.xaml.cs; nothing in it is called.
    internal static class NamespaceMarker { }
}

namespace System.Windows.Ink
{
    // Named by a using directive of ColorSetting.xaml.cs; nothing in it is called.
    internal static class NamespaceMarker { }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public double StrokeMiterLimit { get; set; }
        public PenLineJoin StrokeLineJoin { get; set; }
        public PenLineCap StrokeEndLineCap { get; set; }
    }

    public class Path : Shape
    {
        public Geometry Data { get; set; }
    }

    public class Rectangle : Shape { }
    public class Ellipse : Shape { }
}
