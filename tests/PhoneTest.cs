using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;
using Host;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;

// The tests share the static store, licence and Rendering event: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test begins from an empty store, unpaid, with the console captured.</summary>
    public abstract class PhoneTest : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        protected readonly StringWriter Output = new StringWriter();

        protected PhoneTest()
        {
            if (File.Exists(IsolatedStorageSettings.FilePath)) File.Delete(IsolatedStorageSettings.FilePath);
            IsolatedStorageSettings.Reset();
            LicenseInformation.LicensedForTests = false;
            Console.SetOut(Output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            LicenseInformation.LicensedForTests = false;
        }

        protected static IsolatedStorageSettings Settings => IsolatedStorageSettings.ApplicationSettings;

        /// <summary>Starts the app as the host does; a second call is a restart.</summary>
        protected static PhoneHost Start()
        {
            var phone = new PhoneHost();
            phone.Start();
            return phone;
        }

        protected static T Find<T>(PhoneHost phone, string name) => (T)phone.Page.FindName(name);

        protected static ApplicationBarIconButton BarButton(PhoneHost phone, int index) =>
            (ApplicationBarIconButton)phone.Page.ApplicationBar.Buttons[index];

        protected static string Fill(PhoneHost phone, string name) =>
            ((SolidColorBrush)Find<Shape>(phone, name).Fill).Color.ToString();

        protected string[] Lines(string prefix) =>
            Output.ToString().Split(Environment.NewLine).Where(line => line.StartsWith(prefix)).ToArray();
    }
}
