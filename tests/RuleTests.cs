/*
 * Checks the rules directly, with no page: the HH:mm converter for alarm times, the slider-number
 * converter, the twelve-digit ARGB form colours are stored in, the numeric check and the
 * three-hour trial. The converters are called as a binding would call them. Refused time text
 * shows up both as a FormatException and as a captured MessageBox line.
 */
using System;
using SignalClockPh111;
using Xunit;

namespace Tests
{
    /// <summary>The rules that need no page.</summary>
    public class RuleTests : PhoneTest
    {
        /// <summary>
        /// The message has a CRLF and a leading space before the format hint. It must match
        /// exactly.
        /// </summary>
        private const string TimeMessage = "Time input format is different.\r\n Format, HH:mm";

        [Theory]
        [InlineData("7:05", 425.0)]
        [InlineData("23:59", 1439.0)]
        public void TimeTextBecomesMinutesThatConvertReadsBack(string text, double minutes)
        {
            var converter = new IntToTimeValueConverter();
            object value = converter.ConvertBack(text, typeof(double), null, null);
            Assert.Equal(minutes, value);
            Assert.Equal(text, converter.Convert(value, typeof(string), null, null));
        }

        [Theory]
        [InlineData("1005")]
        [InlineData("100:05")]
        [InlineData("10:5")]
        [InlineData("1a:05")]
        [InlineData("24:00")]
        [InlineData("10:60")]
        public void TimeTextInAnotherFormIsRefusedWithAMessage(string text)
        {
            var error = Assert.Throws<FormatException>(() => new IntToTimeValueConverter().ConvertBack(text, typeof(double), null, null));
            Assert.Equal(TimeMessage, error.Message);
            Assert.Single(Lines("MessageBox: Time input format is different."));
        }

        [Fact]
        public void MinutesBecomeTimeTextCuttingTheFraction()
        {
            var converter = new IntToTimeValueConverter();
            Assert.Equal("10:05", converter.Convert(605.0, typeof(string), null, null));
            // 59.9 is cut, not rounded, to 59, and the hour has no leading zero. 1440, one whole
            // day, is out of range.
            Assert.Equal("0:59", converter.Convert(59.9, typeof(string), null, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => converter.Convert(1440.0, typeof(string), null, null));
        }

        [Fact]
        public void SliderValueBecomesAWholeNumberAndTextBecomesADouble()
        {
            var converter = new doubleToIntValueConverter();
            // Convert returns an int with the fraction cut. ConvertBack returns 0.0 for text that
            // is not a number, instead of failing.
            Assert.Equal(10, converter.Convert(10.6, typeof(string), null, null));
            Assert.Equal(12.0, converter.ConvertBack("12", typeof(double), null, null));
            Assert.Equal(0.0, converter.ConvertBack("abc", typeof(double), null, null));
        }

        [Fact]
        public void ArgbIsTwelveDigitsBothWays()
        {
            var function = new Function();
            // Each channel is padded to three digits: 10 becomes 010 and 0 becomes 000.
            Assert.Equal("255010051000", function.ARGB_ArrayToString(new[] { 255, 10, 51, 0 }));
            Assert.Equal(new[] { 255, 10, 51, 0 }, function.ARGB_StringToArray("255010051000"));
            // Eight digits are too few for four three-digit channels, so the read runs past the
            // end and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => function.ARGB_StringToArray("25501005"));
        }

        [Theory]
        [InlineData("1,000", true)]
        [InlineData("abc", false)]
        public void NumericTextIsRecognised(string text, bool numeric) =>
            Assert.Equal(numeric, ClassValidation.IsNumeric(text));

        [Fact]
        public void TrialStartsOnFirstCheckAndEndsAfterThreeHours()
        {
            // With no stored start, the first chk records one and reports trial.
            var licence = new LicenseCheck();
            Assert.Equal("trial", licence.chk());
            Assert.True(Settings.Contains("vstartDatetime"));
            TimeSpan left = new LicenseCheck().nokori();
            // The time left is just under three hours, within a minute of the start.
            Assert.InRange(left, TimeSpan.FromMinutes(179), TimeSpan.FromHours(3));

            // Four hours back is past the three-hour limit. chk then gives fin, and nokori is
            // about one hour below zero.
            Settings["vstartDatetime"] = DateTime.Now.AddHours(-4);
            Assert.Equal("fin", new LicenseCheck().chk());
            Assert.True(new LicenseCheck().nokori() < TimeSpan.Zero);
        }
    }
}
