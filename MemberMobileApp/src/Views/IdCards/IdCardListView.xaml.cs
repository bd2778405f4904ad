/*
 * Content page laid out by compiled XAML; its parameterless constructor is what
 * NavigationService.CreatePage would invoke.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.IdCards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdCardListView : ContentPage
    {
        public IdCardListView()
        {
            InitializeComponent();
        }
    }
}
