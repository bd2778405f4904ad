/*
 * Content page whose layout is its compiled XAML; NavigationService.CreatePage can build it
 * through this parameterless constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.IdCards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdCardImageView : ContentPage
    {
        public IdCardImageView()
        {
            InitializeComponent();
        }
    }
}
