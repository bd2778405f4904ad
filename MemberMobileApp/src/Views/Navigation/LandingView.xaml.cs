/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML, adding no logic of
 * its own.
 */
using MemberMobileApp.ViewModels;
using MemberMobileApp.ViewModels.Base;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingView : ContentPage
    {
        public LandingView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
