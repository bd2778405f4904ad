/*
 * Code-behind for a reusable XAML view, whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Coverage.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Documents : ContentView
	{
		public Documents()
		{
			// Builds the elements declared in the XAML; without it the view stays empty.
			InitializeComponent();
		}
	}
}
