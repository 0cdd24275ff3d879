/*
 * Tests the branches around the main features. A paid licence hides the trial text and never
 * records a trial start. Cancel on the alarm and colour pages leaves the store untouched, and the
 * colour reset brings back the defaults. Typed colour values are checked, and a bad value shows a
 * message instead of repainting. Each test begins from the empty store and unpaid licence that
 * PhoneTest sets up.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Marketplace;
using SignalClockPh111;
using Xunit;

namespace Tests
{
    /// <summary>The branches and error paths the features rest on.</summary>
    public class BranchTests : PhoneTest
    {
        [Fact]
        public void LicensedHidesTheTrialMessagesAndStoresNoStart()
        {
            // This is set before Start so the first licence check already sees a paid app.
            // PhoneTest's Dispose sets it back to false, so later tests run unpaid again.
            LicenseInformation.LicensedForTests = true;
            var phone = Start();
            Assert.Equal(Visibility.Collapsed, Find<Button>(phone, "buttonBuy").Visibility);
            phone.Tap("about");
            Assert.Equal(Visibility.Collapsed, Find<TextBlock>(phone, "textBlockMessage").Visibility);
            phone.Tap("Close");
            phone.Tap("alarm");
            Assert.Equal("Alarm Setting", Find<TextBlock>(phone, "ApplicationTitle").Text);
            // A paid app skips recording the trial start, so this key stays absent. RuleTests
            // shows the first trial check sets it.
            Assert.False(Settings.Contains("vstartDatetime"));
        }

        [Fact]
        public void AlarmPageShowsTheDefaultsAndCancelStoresNothing()
        {
            var phone = Start();
            phone.Tap("alarm");
            Assert.False(Find<CheckBox>(phone, "checkBoxHourlybasis").IsChecked);
            Assert.True(Find<CheckBox>(phone, "checkBoxMinutebasis").IsChecked);
            Assert.Equal("9:00", Find<TextBox>(phone, "textBoxTimeStart0").Text);
            Assert.True(Find<RadioButton>(phone, "radioButtonLoudness2").IsChecked);
            phone.Tap("checkBoxHourlybasis");
            // Cancel returns to MainPage without writing the check box that was just toggled.
            phone.Tap("Cancel");
            Assert.IsType<MainPage>(phone.Page);
            Assert.False(Settings.Contains("vHourlybasis"));
        }

        [Fact]
        public void ColourCancelDiscardsAndInitialResetRestoresTheDefaults()
        {
            var phone = Start();
            phone.Tap("color");
            phone.Tap("buttonKage");
            phone.Slide("sliderR", 10);
            phone.Tap("cancel");
            // #FF333333 is the default shadow fill. Had the slide to 10 been kept, red would be
            // 0x0A and the fill #FF0A3333.
            Assert.Equal("#FF333333", Fill(phone, "kage"));
            Assert.False(Settings.Contains("vkage"));

            phone.Tap("color");
            phone.Tap("buttonKage");
            phone.Slide("sliderR", 10);
            phone.Tap("save");
            phone.Tap("color");
            // The reset undoes the red value saved just above.
            phone.Tap("buttonInitialReset");
            Assert.Equal("#FF333333", Fill(phone, "kage"));
            phone.Tap("save");
            // The saved default is stored as twelve digits, three per ARGB channel: 255, 051, 051,
            // 051. 0x33 is 51.
            Assert.Equal("255051051051", Settings["vkage"]);
        }

        [Fact]
        public void ColourTextIsCheckedBeforeItRepaints()
        {
            var phone = Start();
            phone.Tap("color");
            phone.Tap("buttonKage");
            var textBoxR = Find<TextBox>(phone, "textBoxR");
            textBoxR.Text = "-5";
            textBoxR.Text = "1.5";
            textBoxR.Text = "x";
            // Each bad text gives one MessageBox line, in the order typed: a negative, a fraction,
            // then a non-number. None of them repaints the shape.
            Assert.Equal(new[] { "MessageBox: マイナスは設定できません。", "MessageBox: 小数は設定できません。", "MessageBox: 数値を設定してください。" },
                Lines("MessageBox:"));
            Assert.Equal("#FF333333", Fill(phone, "kage"));
            // Empty text is taken as zero. The box is rewritten to 0 and red drops from 0x33 to
            // 0x00, so the fill becomes #FF003333.
            textBoxR.Text = "";
            Assert.Equal("0", textBoxR.Text);
            Assert.Equal("#FF003333", Fill(phone, "kage"));
        }
    }
}
