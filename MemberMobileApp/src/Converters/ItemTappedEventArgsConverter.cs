/*
 * Pulls the tapped item out of a Syncfusion list's tap event for EventToCommandBehavior.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MemberMobileApp.Converters
{
    /// <summary>
    /// Gives the tapped item of a list's ItemTapped event.
    /// </summary>
    public class ItemTappedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other args type gives null, and EventToCommandBehavior then passes the raw event
            // args instead.
            return (value as Syncfusion.ListView.XForms.ItemTappedEventArgs)?.ItemData;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
