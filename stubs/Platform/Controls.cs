// Stand-in for Silverlight's System.Windows.Controls: the controls the pages name, holding their
// properties; input reaches them through the host (stubs/Host), as the phone delivers taps.
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }

        /// <summary>
        /// Sets Parent without checking whether the element already has one; Silverlight throws
        /// InvalidOperationException when an element that already has a parent is added.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            if (item is FrameworkElement fe) fe.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; }
    }

    public class Canvas : Panel { }
    public class Grid : Panel { }
    public class StackPanel : Panel { }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        private object content;
        public object Content
        {
            get => content;
            set
            {
                content = value;
                if (value is FrameworkElement fe) fe.Parent = this;
            }
        }
    }

    public class ScrollViewer : ContentControl { }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;
        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class CheckBox : Primitives.ToggleButton { }

    public class RadioButton : Primitives.ToggleButton
    {
        public string GroupName { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public Brush Foreground { get; set; }
    }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        private string text = "";
        public bool IsReadOnly { get; set; }
        public event TextChangedEventHandler TextChanged;

        public string Text
        {
            get => text;
            set
            {
                if (text == value) return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
    }

    public class Slider : Control
    {
        private double value;
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 10;

        /// <summary>Kept within Minimum..Maximum.</summary>
        public double Value
        {
            get => value;
            set
            {
                this.value = Math.Min(Math.Max(value, Minimum), Maximum);
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        /// <summary>
        /// This is a plain property. Setting it raises no Checked or Unchecked event, sends no
        /// change notice to bindings and unchecks no other radio button, and Silverlight does all
        /// three.
        /// </summary>
        public bool? IsChecked { get; set; } = false;
    }
}
