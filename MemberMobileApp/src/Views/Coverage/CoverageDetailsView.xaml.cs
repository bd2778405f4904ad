/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageDetailsView : ContentPage
    {
        public CoverageDetailsView()
        {
            // Builds the XAML-declared controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
