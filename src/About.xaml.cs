/*
 * Shows the app's about page and reflects the trial license state on it. On load it asks
 * LicenseCheck.chk for "ok", "trial" or "fin". A full license hides the message and the Buy
 * button, while the trial and ended states show both. In the trial state it also asks
 * LicenseCheck.nokori for the time left. Close returns to the previous page, and Buy opens the
 * Marketplace detail page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

using System.Resources;

using Microsoft.Phone.Marketplace;
using System.IO.IsolatedStorage;

namespace SignalClockPh111
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        //画面Loaded
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LicenseCheck licenceChk = new LicenseCheck();
            string chkRes;
            chkRes = licenceChk.chk();
            switch (chkRes)
            {
                case "ok":
                    this.textBlockMessage.Text = "";
                    this.textBlockMessage.Visibility = System.Windows.Visibility.Collapsed;
                    this.buttonBuy.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case "fin":
                    this.textBlockMessage.Text = "The trial period has ended." + "\r\n" + " If you continue to use, please purchase.";
                    this.textBlockMessage.Visibility = System.Windows.Visibility.Visible;
                    this.buttonBuy.Visibility = System.Windows.Visibility.Visible;
                    break;

                case "trial":
                    // nokori reads the same stored start time that chk has just used, so the
                    // remaining time matches the trial window chk judged.
                    TimeSpan ts = licenceChk.nokori();
                    // Days are folded into the hour count so spans over a day still read in hours,
                    // e.g. 1 day 2 h 15 min gives 26 hours 15 minutes.
                    int vHour = ts.Days * 24 + ts.Hours;
                    int vMin = ts.Minutes;
                    this.textBlockMessage.Text = "*** trial ***" + "\r\n" + " Remaining time : " + vHour.ToString() + " hours " + vMin.ToString() + " minutes.";
                    this.textBlockMessage.Visibility = System.Windows.Visibility.Visible;
                    this.buttonBuy.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }

        //Closeボタン
        void buttonClose_Click(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        //Buyボタン
        private void buttonBuy_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }
    }
}
