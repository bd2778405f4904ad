/*
 * Turns a bound number into a bool for IsVisible, so null or zero hides the element and any other
 * value shows it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// Visible when a number is given and is not zero.
    /// </summary>
    public class NullNumberVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
