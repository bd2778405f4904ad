/*
 * Xamarin.Forms page, compiled from XAML, whose code-behind only loads that markup.
 */
using MemberMobileApp.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkDownView : ContentPage
    {
        public NetworkDownView()
        {
            // Builds the page's controls from XAML; run it before touching any named element.
            InitializeComponent();
        }
    }
}
