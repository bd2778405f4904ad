/*
 * Xamarin.Forms page whose controls come from its XAML, compiled ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountVerifiedView : ContentPage
    {
        public AccountVerifiedView()
        {
            // Builds the XAML-declared controls; they are unavailable until this runs.
            InitializeComponent();
        }
    }
}
