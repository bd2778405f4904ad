/*
 * Builds the claims list page and gives its Syncfusion list view item and load-more templates in
 * code. The constructor wraps each loader's LoadDataTemplate in a DataTemplate, and each loader
 * keeps the page as root so it can reach the page. The item loader asks the page's
 * CreateClaimHeaderCell for each cell. The footer loader builds a grid that shows a busy indicator
 * or a loaded-record count, switched by the binding context's IsMoreResults.
 */
namespace MemberMobileApp.Views.Claims
{
	using MemberMobileApp.ViewModels.Claims;
	using Syncfusion.ListView.XForms;
	using Syncfusion.SfBusyIndicator.XForms;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class ClaimsHeaderView : global::Xamarin.Forms.ContentPage
	{
		public ClaimsHeaderView()
		{
			InitializeComponent();
			// The templates are set after InitializeComponent because they read the resources.
			ListClaims.ItemTemplate = new DataTemplate(new ItemTemplateLoader { root = this }.LoadDataTemplate);
			ListClaims.LoadMoreTemplate = new DataTemplate(new FooterTemplateLoader { root = this }.LoadDataTemplate);
		}

		private sealed class FooterTemplateLoader
		{
			internal object[] parentValues;
			internal ClaimsHeaderView root;

			/// <summary>
			/// Xamarin.Forms calls this factory each time the template is realized, so every footer
			/// gets its own controls and bindings.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var footerGrid = new Xamarin.Forms.Grid();
				// If the InverseBoolConverter resource is not found, FindResource returns null and
				// the binding runs without a converter.
				footerGrid.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("ShowInitLoad", converter: (Xamarin.Forms.IValueConverter)FindResource("InverseBoolConverter")));
				footerGrid.RowDefinitions.Add(new Xamarin.Forms.RowDefinition { Height = new Xamarin.Forms.GridLength(60) });

				var loadingLayout = new Xamarin.Forms.StackLayout
				{
					Margin = new Xamarin.Forms.Thickness(10.0),
					HeightRequest = 20.0,
					Orientation = Xamarin.Forms.StackOrientation.Horizontal,
					HorizontalOptions = Xamarin.Forms.LayoutOptions.Center
				};
				Xamarin.Forms.Grid.SetRow(loadingLayout, 0);

				var busyIndicator = new SfBusyIndicator();
				busyIndicator.SetValue(SfBusyIndicator.AnimationTypeProperty, AnimationTypes.Box);
				// A missing key makes FindResource return null, and unboxing null to Color throws
				// here.
				busyIndicator.TextColor = (Xamarin.Forms.Color)FindResource("HometownSecondaryRed");
				busyIndicator.Style = (Xamarin.Forms.Style)FindResource("LoadingIndicator");
				busyIndicator.SetValue(SfBusyIndicator.DurationProperty, 2f);
				busyIndicator.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("IsMoreResults"));
				loadingLayout.Children.Add(busyIndicator);
				footerGrid.Children.Add(loadingLayout);

				var countLayout = new Xamarin.Forms.StackLayout
				{
					Margin = new Xamarin.Forms.Thickness(10.0),
					HeightRequest = 20.0,
					Orientation = Xamarin.Forms.StackOrientation.Horizontal,
					HorizontalOptions = Xamarin.Forms.LayoutOptions.Center
				};
				// Both layouts share row 0 and overlap. Their visibility bindings use
				// IsMoreResults directly and through the converter, so only one of them should
				// show at a time.
				Xamarin.Forms.Grid.SetRow(countLayout, 0);
				countLayout.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding("IsMoreResults", converter: (Xamarin.Forms.IValueConverter)FindResource("InverseBoolConverter")));

				var countLabel = new Xamarin.Forms.Label();
				// With 25 claims in ClaimsHeaderResult, the footer reads "25 record(s) loaded."
				countLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding("ClaimsHeaderResult.Count"));
				countLabel.Style = (Xamarin.Forms.Style)FindResource("LabelRegularStyle");
				countLayout.Children.Add(countLabel);
				countLayout.Children.Add(new Xamarin.Forms.Label { Text = "record(s) loaded." });
				footerGrid.Children.Add(countLayout);

				return new Xamarin.Forms.ViewCell { View = footerGrid };
			}

			/// <summary>
			/// Page resources are checked before application resources, so a page entry overrides
			/// an application entry with the same key.
			/// </summary>
			private object FindResource(string key)
			{
				object value;
				if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
					return value;
				if (Xamarin.Forms.Application.Current != null && Xamarin.Forms.Application.Current.Resources != null && Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
					return value;
				return null;
			}
		}


		private sealed partial class ItemTemplateLoader
		{
			internal object[] parentValues;
			internal ClaimsHeaderView root;

			/// <summary>
			/// Each item cell is built by the page itself, which is why the loader needs root set.
			/// </summary>
			internal object LoadDataTemplate() => root.CreateClaimHeaderCell();
		}
	}
}
