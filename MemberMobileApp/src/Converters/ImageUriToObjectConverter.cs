using System;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// Turns an image address into an image source; no address gives no image.
    /// </summary>
    public class ImageUriToObjectConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string uri && Uri.TryCreate(uri, UriKind.Absolute, out var address) ? ImageSource.FromUri(address) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
