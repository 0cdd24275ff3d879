/*
 * Sets up the application object: it hooks the unhandled-exception handler, loads the XAML and
 * creates the root navigation frame, which becomes the visual root once the first navigation
 * completes. The lifecycle handlers are empty, and the failure handlers only break into an
 * attached debugger.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace SignalClockPh111
{
    public partial class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            InitializePhoneApplication();

            // These settings apply only under a debugger: the frame-rate counter stays off, and
            // idle detection is disabled so the phone does not lock the screen while debugging.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = false;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        #region I [ Windows Phone 用のアプリケーション初期化コード（変更しないでください） ]

        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            // The flag makes repeated calls return without creating a second frame.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            // Setting RootVisual waits until the frame has navigated to its first page, which is
            // what this handler does.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Unsubscribes after the first navigation so the root visual is assigned only once.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
