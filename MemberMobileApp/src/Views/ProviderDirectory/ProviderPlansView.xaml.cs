/*
 * Content page laid out by compiled XAML; NavigationService.CreatePage can create it through the
 * parameterless constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.ProviderDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderPlansView : ContentPage
    {
        public ProviderPlansView()
        {
            InitializeComponent();
        }
    }
}
