using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// Joins a list of texts with commas; any other value passes through unchanged.
    /// </summary>
    public class StringArrayToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable<string> texts && !(value is string) ? string.Join(", ", texts) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
