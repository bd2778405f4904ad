/*
 * Content page whose compiled XAML is loaded by InitializeComponent, letting
 * NavigationService.CreatePage construct it without arguments.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.ProviderDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderQuickSearchView : ContentPage
    {
        public ProviderQuickSearchView()
        {
            InitializeComponent();
        }
    }
}
