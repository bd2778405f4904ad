/*
 * Code-behind for a master-detail drawer page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using MemberMobileApp.ViewModels.Base;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationDrawerView : Xamarin.Forms.MasterDetailPage
    {
        public NavigationDrawerView()
        {
            // Builds the page from its XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
