using MemberMobileApp.Controls;
using Xamarin.Forms;

namespace MemberMobileApp.Views.Navigation
{
    /// <summary>
    /// The app's navigation page. The bar's text takes the colour the top page asks for through
    /// NavigationBarAttachedProperty.TextColor.
    /// </summary>
    public class CustomNavigationView : NavigationPage
    {
        public CustomNavigationView()
        {
            Pushed += (s, e) => ApplyBarTextColor();
            Popped += (s, e) => ApplyBarTextColor();
        }

        public CustomNavigationView(Page root) : base(root)
        {
            Pushed += (s, e) => ApplyBarTextColor();
            Popped += (s, e) => ApplyBarTextColor();
            ApplyBarTextColor();
        }

        private void ApplyBarTextColor()
        {
            if (CurrentPage != null)
                BarTextColor = NavigationBarAttachedProperty.GetTextColor(CurrentPage);
        }
    }
}
