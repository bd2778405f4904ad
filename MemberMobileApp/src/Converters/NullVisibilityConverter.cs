using System;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// Visible when there is a value: not null and, for text, not empty.
    /// </summary>
    public class NullVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text ? !string.IsNullOrEmpty(text) : value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
