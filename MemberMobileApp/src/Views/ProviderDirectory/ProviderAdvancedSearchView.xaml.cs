/*
 * Xamarin.Forms page whose layout comes entirely from compiled XAML, with no logic in the
 * code-behind.
 */
using MemberMobileApp.ViewModels;
using MemberMobileApp.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.ProviderDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderAdvancedSearchView : ContentPage
    {
        public ProviderAdvancedSearchView()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
