// Stand-in for the phone's own libraries (Microsoft.Phone): the page and frame with synchronous
// navigation, the application bar, the app service's lifetime events, the store's detail task and
// licence. No phone or store runs here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public ApplicationBar ApplicationBar { get; set; }
        public NavigationService NavigationService { get; internal set; }
    }

    /// <summary>Navigates synchronously: the page is made, shown and loaded before Navigate returns.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source)
        {
            Assembly app = Application.Current.GetType().Assembly;
            Type type = XamlLoader.ClassOf(app, source.OriginalString.TrimStart('/'));
            if (type == null)
            {
                var failed = new NavigationFailedEventArgs(source, new InvalidOperationException("No XAML page " + source));
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled) throw failed.Exception;
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(type);
            page.NavigationService = new NavigationService(this);
            if (Content is PhoneApplicationPage current) backStack.Push(current);
            Show(page, source);
            return true;
        }

        /// <summary>
        /// Raises Navigated with a null Uri for the page that comes back; the phone's frame gives
        /// that page's Uri.
        /// </summary>
        public void GoBack() => Show(backStack.Pop(), null);

        /// <summary>
        /// Calls no OnNavigatedFrom or OnNavigatedTo, which this page type lacks, and raises Loaded
        /// at once; the phone's frame calls both and raises Loaded after layout.
        /// </summary>
        private void Show(PhoneApplicationPage page, Uri source)
        {
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs(page, source));
            page.OnLoaded();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        /// <summary>
        /// Takes any number of buttons; the phone's application bar throws when more than four are
        /// added.
        /// </summary>
        public IList Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton
    {
        public string Text { get; set; }
        public Uri IconUri { get; set; }
        public bool IsEnabled { get; set; } = true;
        public event EventHandler Click;
        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        internal void OnLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void OnClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType { Applications }

    public class MarketplaceDetailTask
    {
        public MarketplaceContentType ContentType { get; set; }

        /// <summary>No store here: writes the page it would open.</summary>
        public void Show() => Console.WriteLine("Marketplace: detail page of this app (" + ContentType + ")");
    }
}

namespace Microsoft.Phone.Marketplace
{
    public sealed class LicenseInformation
    {
        /// <summary>Unpaid in every start; only a test's own call sets it.</summary>
        internal static bool LicensedForTests;

        public bool IsTrial() => !LicensedForTests;
    }
}
