/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimDetailsView : ContentPage
    {
        public ClaimDetailsView()
        {
            // Builds the XAML-defined controls; run this before touching any of them.
            InitializeComponent();
        }
    }
}
