/*
 * Loads five alarm options from the app's isolated-storage settings into the page controls when
 * the page loads, and writes the controls' state back under the same keys on save. Any key missing
 * from storage falls back to a default. The license check decides whether the page content and the
 * first app-bar button can be edited. Cancel leaves storage untouched, and both buttons return to
 * the previous page.
 */
using System;
using System.Windows;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;

namespace SignalClockPh111
{
    public partial class AlarmSetting : PhoneApplicationPage
    {
        /// <summary>
        /// These are working copies only: load fills them just to set the controls, and save
        /// rebuilds them from the controls before writing, so they carry nothing between the two
        /// handlers.
        /// </summary>
        private bool vHourlybasis;
        private bool vMinutebasis;
        private bool vTimeSet;
        private double vStart0;
        private int vLoudness;
        /// <summary>
        /// App-wide settings dictionary; the key strings must match exactly between the load and
        /// save handlers, or saved values will be read back as defaults.
        /// </summary>
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;

        public AlarmSetting()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The first app-bar icon button is enabled or disabled together with the page content
            // below.
            var b = (Microsoft.Phone.Shell.ApplicationBarIconButton)ApplicationBar.Buttons[0];
            LicenseCheck vLC = new LicenseCheck();
            // Only the exact strings "ok" and "fin" are told apart; any other result is treated as
            // the trial state, with editing still allowed.
            switch (vLC.chk())
            {
                case "ok":
                    ApplicationTitle.Text = "Alarm Setting";
                    AlarmSettingApp.IsEnabled = true;
                    b.IsEnabled = true;
                    break;
                case "fin":
                    ApplicationTitle.Text = "Alarm Setting (The trial period has ended. Cannot be changed.)";
                    AlarmSettingApp.IsEnabled = false;
                    b.IsEnabled = false;
                    break;
                default:
                    ApplicationTitle.Text = "Alarm Setting (trial)";
                    AlarmSettingApp.IsEnabled = true;
                    b.IsEnabled = true;
                    break;
            }

            // The start-time text box cannot be typed into on this page.
            textBoxTimeStart0.IsReadOnly = true;

            // Each read below catches only a missing key; a stored value of another type would
            // make the cast throw.
            try
            {
                vHourlybasis = (bool)userSettings["vHourlybasis"];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                vHourlybasis = false;
            }
            checkBoxHourlybasis.IsChecked = vHourlybasis;

            try
            {
                vMinutebasis = (bool)userSettings["vMinutebasis"];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                vMinutebasis = true;
            }
            checkBoxMinutebasis.IsChecked = vMinutebasis;

            try
            {
                vTimeSet = (bool)userSettings["vTimeSet"];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                vTimeSet = false;
            }
            checkBoxTimeSet.IsChecked = vTimeSet;

            try
            {
                vStart0 = (double)userSettings["vStart0"];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                // Default used when no start value has been saved yet.
                vStart0 = 540;
            }
            sliderStart0.Value = vStart0;

            try
            {
                vLoudness = (int)userSettings["vLoudness"];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                vLoudness = 2;
            }
            // All three buttons are cleared first and then exactly one is checked; any stored
            // value other than 1 or 2, such as 0 or 5, selects the third.
            radioButtonLoudness1.IsChecked = false;
            radioButtonLoudness2.IsChecked = false;
            radioButtonLoudness3.IsChecked = false;
            switch (vLoudness)
            {
                case 1:
                    radioButtonLoudness1.IsChecked = true;
                    break;
                case 2:
                    radioButtonLoudness2.IsChecked = true;
                    break;
                default:
                    radioButtonLoudness3.IsChecked = true;
                    break;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            vHourlybasis = checkBoxHourlybasis.IsChecked.Value;
            vMinutebasis = checkBoxMinutebasis.IsChecked.Value;
            vTimeSet = checkBoxTimeSet.IsChecked.Value;

            vStart0 = sliderStart0.Value;

            // The third level is the fallback when neither of the first two buttons is checked, so
            // vLoudness is always 1, 2 or 3 when written.
            if (radioButtonLoudness1.IsChecked.Value)
            {
                vLoudness = 1;
            }
            else if (radioButtonLoudness2.IsChecked.Value)
            {
                vLoudness = 2;
            }
            else
            {
                vLoudness = 3;
            }

            // Add is used for a new key and the indexer for an existing one; the same pattern
            // repeats for each of the five keys.
            if (!userSettings.Contains("vHourlybasis"))
            {
                userSettings.Add("vHourlybasis", vHourlybasis);
            }
            else
            {
                userSettings["vHourlybasis"] = vHourlybasis;
            }

            if (!userSettings.Contains("vMinutebasis"))
            {
                userSettings.Add("vMinutebasis", vMinutebasis);
            }
            else
            {
                userSettings["vMinutebasis"] = vMinutebasis;
            }

            if (!userSettings.Contains("vTimeSet"))
            {
                userSettings.Add("vTimeSet", vTimeSet);
            }
            else
            {
                userSettings["vTimeSet"] = vTimeSet;
            }

            if (!userSettings.Contains("vStart0"))
            {
                userSettings.Add("vStart0", vStart0);
            }
            else
            {
                userSettings["vStart0"] = vStart0;
            }

            if (!userSettings.Contains("vLoudness"))
            {
                userSettings.Add("vLoudness", vLoudness);
            }
            else
            {
                userSettings["vLoudness"] = vLoudness;
            }

            // Writes the updated dictionary to isolated storage before navigating back.
            userSettings.Save();

            NavigationService.GoBack();
        }
    }
}
