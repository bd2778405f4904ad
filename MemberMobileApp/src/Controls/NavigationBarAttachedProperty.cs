using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// The colour a page wants for the navigation bar's text; CustomNavigationView applies it when
    /// the page comes on top.
    /// </summary>
    public static class NavigationBarAttachedProperty
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.CreateAttached("TextColor", typeof(Color), typeof(NavigationBarAttachedProperty), Color.Default);

        public static Color GetTextColor(BindableObject view)
        {
            return (Color)view.GetValue(TextColorProperty);
        }

        public static void SetTextColor(BindableObject view, Color value)
        {
            view.SetValue(TextColorProperty, value);
        }
    }
}
