/*
 * Xamarin.Forms page whose XAML is compiled at build time; its code only builds the declared
 * controls.
 */
using MemberMobileApp.ViewModels.Account;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoggingInView : ContentPage
    {
        public LoggingInView()
        {
            // Creates the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }

    }
}
