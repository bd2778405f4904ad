/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MemberMobileApp.Views.ProviderDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderSearchResultsView : ContentPage
    {
        public ProviderSearchResultsView()
        {
            // Builds the XAML-defined controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
