/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Coverage.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Members : ContentView
    {
        public Members()
        {
            // Builds the XAML-declared elements, so it must run before any code uses them.
            InitializeComponent();
        }
    }
}
