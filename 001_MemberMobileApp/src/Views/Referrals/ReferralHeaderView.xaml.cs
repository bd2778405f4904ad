using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Referrals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferralHeaderView : ContentPage
    {
        public ReferralHeaderView()
        {
            // Must run first; SortPicker and Toggle_Completed stay null until then.
            InitializeComponent();
        }
    }
}
