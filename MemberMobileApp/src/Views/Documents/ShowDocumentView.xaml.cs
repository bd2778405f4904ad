/*
 * Content page whose XAML layout is compiled at build time.
 */
namespace MemberMobileApp.Views.Documents {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShowDocumentView : ContentPage {
		
		public ShowDocumentView() {
			// Builds the XAML-defined controls; without this call the page stays blank.
			this.InitializeComponent();
		}
	}
}
