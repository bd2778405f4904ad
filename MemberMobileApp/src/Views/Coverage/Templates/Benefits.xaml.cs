using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Coverage.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Benefits : ContentView
    {
        /// <summary>
        /// Shows the plan of the selected contract from the page's view model.
        /// </summary>
        public Benefits()
        {
            InitializeComponent();
        }
    }
}
