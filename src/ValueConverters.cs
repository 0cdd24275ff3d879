/*
 * Two binding converters that take a boxed double from the source. The first shows a count of
 * minutes as "H:MM" text and parses such text back through TimeFormatCheck. The second truncates
 * the double to an int and turns text back into a double.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Windows.Data;
using System.Globalization;

namespace SignalClockPh111
{
    public class IntToTimeValueConverter : IValueConverter
    {
        public object Convert(object value,Type targetType,object parameter,CultureInfo culture){
            // The cast truncates, so 605.7 gives HH 10, MM 5 and shows "10:05". The DateTime
            // constructor accepts hours 0 to 23 only, so values must stay below 1440.
            int val = (int)(Double)value;
            int HH = val / 60;
            int MM = val - (HH * 60);
            DateTime sample = new DateTime(1,1,1,HH,MM,0);
            return sample.Hour.ToString("#0") +":" + sample.Minute.ToString("00");
        }
        /// <summary>
        /// This uses the same arithmetic as Convert but returns the DateTime itself rather than
        /// text.
        /// </summary>
        public DateTime Convert(Object value)
        {
            int val = (int)(Double)value;
            int HH = val / 60;
            int MM = val - (HH * 60);
            return new DateTime(1,1,1,HH,MM,0);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string input = value.ToString();
            string OutString = "";
                TimeFormatCheck checker = new TimeFormatCheck();
                // On failure OutString holds the message, which is shown and then thrown as a
                // FormatException.
                if (checker.check(input,ref OutString) == false)
                {
                    MessageBox.Show(OutString);
                    throw new FormatException(OutString);
                }

                int HH = checker.getHH();
                int MM = checker.getMM();
                // This reverses Convert, so "10:05" becomes 605, returned as the double that
                // Convert reads.
                return (double)(HH * 60 + MM);
        }

    }

    public class doubleToIntValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int val = (int)(Double)value;
            return val;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            
                int outed = 0;
                // Text that is not numeric leaves outed at 0, so the source receives 0.0.
                if (ClassValidation.IsNumeric(value.ToString()))
                {
                    outed = int.Parse(value.ToString());
                }
                return (double)outed;
        }

    }
    

}
