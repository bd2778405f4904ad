/*
 * Converts a count to a bool, for example to show a view only when a list has items.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// True when a count is above zero.
    /// </summary>
    public class CountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int counts: null, a long or a string all give false, and 0 or -3 also
            // give false.
            return value is int count && count > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
