/*
 * Tests whether a string parses as a double under any number style, using the current culture.
 */
using System.Globalization;

namespace SignalClockPh111
{
    public sealed class ClassValidation
    {
        public static bool IsNumeric(string value)
        {
            double result;
            return double.TryParse(value, System.Globalization.NumberStyles.Any, null, out result);
        }
    }

}
