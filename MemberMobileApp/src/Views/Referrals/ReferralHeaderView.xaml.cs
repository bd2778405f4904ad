using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Referrals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferralHeaderView : ContentPage
    {
        public ReferralHeaderView()
        {
            // Builds the page in code (ReferralHeaderView.Layout.xaml.cs); SortPicker stays null until then.
            InitializeComponent();
        }
    }
}
