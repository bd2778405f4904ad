/*
 * Xamarin.Forms page code-behind whose constructor builds the page from its XAML.
 */
using MemberMobileApp.ViewModels.Account;
using Xamarin.Forms;

namespace MemberMobileApp.Views.Account
{
    public partial class LoggedOutView : ContentPage
    {
        public LoggedOutView()
        {
            // Generated from the XAML; must run before any named controls are used.
            InitializeComponent();
        }
    }
}
