/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MemberMobileApp.Views.UserSettings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserSettingsView : ContentPage
	{
		public UserSettingsView ()
		{
			// Builds the controls declared in the paired XAML markup.
			InitializeComponent();
		}
	}
}
