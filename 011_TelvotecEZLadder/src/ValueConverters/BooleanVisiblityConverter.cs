/*
 * Maps a value to Visibility for one-way WPF bindings. Null gives Collapsed, and without a
 * parameter, true gives Visible. With a parameter, Visible means the value equals the parameter as
 * a Boolean, so parameter False shows the element when the value is false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Telvotec.EZLadder.ValueConverters
{
    public class BooleanVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            if (parameter == null)
            {
                return System.Convert.ToBoolean(value) ? Visibility.Visible : Visibility.Collapsed;
            }
            return System.Convert.ToBoolean(value) == System.Convert.ToBoolean(parameter) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
