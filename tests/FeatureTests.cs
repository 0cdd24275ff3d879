/*
 * Runs one end-to-end test per feature through PhoneHost: the clock face, the minute time signal,
 * the sound toggle, colour and alarm saving, the About page during the trial, and the locked
 * settings after it ends. Values that must survive are checked by calling Start again, which acts
 * as a restart over the same store. Tones and store visits are checked as captured console lines,
 * such as the length and peak the sound stub prints.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SignalClockPh111;
using Xunit;

namespace Tests
{
    /// <summary>One test per feature, through the app as the host starts it and delivers input.</summary>
    public class FeatureTests : PhoneTest
    {
        [Fact]
        public void ClockFaceDrawsTheHandsDateAndDefaultColours()
        {
            var phone = Start();
            var hands = Find<Canvas>(phone, "layerHands").Children;
            Assert.Equal(10, hands.Count);
            Assert.All(hands, hand => Assert.IsType<PathGeometry>(((Path)hand).Data));
            Assert.Equal(DateTime.Now.ToString("ddd"), Find<TextBlock>(phone, "labelYobi").Text);
            Assert.Equal(DateTime.Now.ToString("dd"), Find<TextBlock>(phone, "labelDay").Text);
            Assert.Equal("#FF333333", Fill(phone, "kage"));

            // The second hand is the last child. After a little over a second, that slot holds a
            // different Path object, so the hands are replaced on each tick rather than moved in
            // place.
            var secondHand = (Path)hands.Last();
            phone.Wait(1.1);
            Assert.NotSame(secondHand, hands.Last());
        }

        [Fact]
        public void TimeSignalPlaysThreeShortTonesAndALongOneEveryMinute()
        {
            while (DateTime.Now.Second >= 55) System.Threading.Thread.Sleep(100);
            // The loop above keeps this start at least five seconds before the minute turns.
            var phone = Start();
            DateTime now = DateTime.Now;
            // This is the time left to the next full minute. At 12.250 s it is 60 - 12 - 0.25 =
            // 47.75. The extra second lets the tones after the turn be captured.
            double toMinute = 60 - now.Second - now.Millisecond / 1000.0;
            phone.Wait(toMinute + 1);
            // Each text is the stub's printed length and rounded peak times MasterVolume. Three
            // 0.1 s tones are followed by one 1.0 s tone.
            string shortTone = "Sound: 0.1 s, peak 50 %", longTone = "Sound: 1.0 s, peak 50 %";
            Assert.Equal(new[] { shortTone, shortTone, shortTone, longTone }, Lines("Sound:"));
        }

        [Fact]
        public void ToneButtonSwitchesSoundOffAndItStaysOffAfterARestart()
        {
            var phone = Start();
            // The tone button is found by its text "on". It is the third bar button, index 2,
            // whose text, icon and stored vSound all switch to off.
            phone.Tap("on");
            Assert.Equal("off", BarButton(phone, 2).Text);
            Assert.Equal("/Images/toneOff.png", BarButton(phone, 2).IconUri.OriginalString);
            Assert.False((bool)Settings["vSound"]);

            // A fresh host over the same store stands for a restart, and the off state is read
            // back from it.
            phone = Start();
            Assert.Equal("off", BarButton(phone, 2).Text);
        }

        [Fact]
        public void ColourSaveRepaintsTheClockFaceAndIsKeptAfterARestart()
        {
            var phone = Start();
            phone.Tap("color");
            phone.Tap("buttonKage");
            // The converter cuts 10.6 to 10 in the text box. Red 10 is 0x0A, so after save the
            // fill is #FF0A3333.
            phone.Slide("sliderR", 10.6);
            Assert.Equal("10", Find<TextBox>(phone, "textBoxR").Text);
            phone.Tap("save");
            Assert.IsType<MainPage>(phone.Page);
            Assert.Equal("#FF0A3333", Fill(phone, "kage"));

            phone = Start();
            Assert.Equal("#FF0A3333", Fill(phone, "kage"));
        }

        [Fact]
        public void AlarmSaveStoresTheChoicesAndReturns()
        {
            var phone = Start();
            phone.Tap("alarm");
            // 605 minutes is 10 hours 5 minutes, shown as 10:05.
            phone.Slide("sliderStart0", 605);
            Assert.Equal("10:05", Find<TextBox>(phone, "textBoxTimeStart0").Text);
            phone.Tap("checkBoxTimeSet");
            phone.Tap("radioButtonLoudness1");
            Assert.False(Find<RadioButton>(phone, "radioButtonLoudness2").IsChecked);
            phone.Tap("Save");

            Assert.IsType<MainPage>(phone.Page);
            Assert.True((bool)Settings["vTimeSet"]);
            Assert.True((bool)Settings["vMinutebasis"]);
            // The start time is stored as minutes in a double, while loudness is an int taken from
            // the chosen radio button. Minute basis is stored true, its default.
            Assert.Equal(605.0, Settings["vStart0"]);
            Assert.Equal(1, Settings["vLoudness"]);
        }

        [Fact]
        public void AboutShowsTheTrialTimeLeftOpensTheStoreAndCloses()
        {
            var phone = Start();
            phone.Tap("about");
            // A fresh trial has three hours. Just after start, the partial minute is dropped,
            // giving 2 hours 59 minutes.
            Assert.EndsWith("Remaining time : 2 hours 59 minutes.", Find<TextBlock>(phone, "textBlockMessage").Text);
            phone.Tap("buttonBuy");
            // Opening the store's detail page is seen as exactly one console line.
            Assert.Single(Lines("Marketplace: detail page of this app"));
            phone.Tap("Close");
            Assert.IsType<MainPage>(phone.Page);
        }

        [Fact]
        public void EndedTrialAsksForPurchaseAndLocksTheSettingsPages()
        {
            // Putting the start four hours back leaves the trial one hour past its three-hour end.
            // Save is called before Start so the first check finds it.
            Settings.Add("vstartDatetime", DateTime.Now.AddHours(-4));
            Settings.Save();
            var phone = Start();
            Assert.StartsWith("The trial period has ended.", Find<TextBlock>(phone, "textBlockMessage").Text);
            Assert.Equal(Visibility.Visible, Find<Button>(phone, "buttonBuy").Visibility);

            phone.Tap("color");
            Assert.False(phone.Page.IsEnabled);
            Assert.False(BarButton(phone, 0).IsEnabled);
            // On the disabled page, the tap, slide and save take no effect: the slider stays at 0,
            // the page stays open and nothing is stored.
            phone.Tap("buttonKage");
            phone.Slide("sliderR", 100);
            phone.Tap("save");
            Assert.Equal(0, Find<Slider>(phone, "sliderR").Value);
            Assert.IsType<ColorSetting>(phone.Page);
            Assert.False(Settings.Contains("vkage"));

            phone.Tap("cancel");
            phone.Tap("alarm");
            Assert.False(phone.Page.IsEnabled);
            phone.Tap("checkBoxHourlybasis");
            phone.Tap("Save");
            Assert.False(Find<CheckBox>(phone, "checkBoxHourlybasis").IsChecked);
            Assert.False(Settings.Contains("vHourlybasis"));
        }
    }
}
