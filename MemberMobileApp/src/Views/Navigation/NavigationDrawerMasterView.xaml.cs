/*
 * Content page built from its compiled XAML, which InitializeComponent loads each time the page is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationDrawerMasterView : ContentPage
    {
        public NavigationDrawerMasterView()
        {
            InitializeComponent();
        }
    }
}
