/*
 * Converts a value to a Boolean for one-way bindings, giving false for null. With a parameter it
 * returns whether the value equals the parameter, so parameter False inverts the value and
 * parameter True passes it through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Telvotec.EZLadder.ValueConverters
{
    public class NotBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            if (parameter == null)
            {
                return System.Convert.ToBoolean(value);
            }
            return System.Convert.ToBoolean(value) == System.Convert.ToBoolean(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
