/*
 * Code-behind for a reusable XAML content view whose constructor just loads its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Coverage.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Deductible : ContentView
    {
        public Deductible()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
