/*
 * Code-behind for a XAML content view compiled at build time; its constructor only loads the
 * markup.
 */
using MemberMobileApp.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.ProviderDirectory.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]	
    public partial class SearchResultItemTemplate : ContentView
    {
        public SearchResultItemTemplate()
        {
            // Builds the children declared in XAML; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
