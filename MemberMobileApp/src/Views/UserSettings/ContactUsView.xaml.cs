/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its paired XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.UserSettings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsView : ContentPage
    {
        public ContactUsView()
        {
            // Builds the controls declared in XAML; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
