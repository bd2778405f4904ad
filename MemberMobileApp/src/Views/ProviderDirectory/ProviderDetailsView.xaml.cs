/*
 * Builds the provider details page in code: a header with the provider's image, name and
 * specialties, a facility list shown only when it has items, and a dimming loading overlay, all
 * bound by path to the auto-wired view model. Every style, color and converter comes from
 * application resources, so those keys must exist before construction.
 */
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.ProviderDirectory;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MemberMobileApp.Views.ProviderDirectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderDetailsView : ContentPage
    {
        /// <summary>
        /// Named in the page's name scope at the end of InitializeComponent, so lookups by name
        /// such as "Master" or "LoadingSplash" resolve to these fields.
        /// </summary>
        private Grid Master;
        /// <summary>
        /// Background stacks a 5-unit navigation strip, the auto-height header and Content in rows
        /// 0 to 2.
        /// </summary>
        private Grid Background;
        private Grid Content;
        private Grid LoadingSplash;

        public ProviderDetailsView()
        {
            InitializeComponent();
        }

        private static object StaticResource(string key)
        {
            // Only application resources are read. A missing key makes the indexer throw, and the
            // callers' casts throw on a value of another type.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the whole tree in code; LoadingSplash is added to Master after Background, so it
        /// draws on top and dims the page while ShowInitLoad is true.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            SetValue(NavigationBarAttachedProperty.TextColorProperty, StaticResource("DarkGrayColor"));
            NavigationPage.SetBackButtonTitle(this, "");
            ControlTemplate = (ControlTemplate)StaticResource("MainPageTemplate");
            SetValue(IosPage.UseSafeAreaProperty, true);

            Master = new Grid();
            Master.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Background = new Grid { RowSpacing = 0 };
            Grid.SetRow(Background, 0);
            Background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            Background.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Background.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var navigationGrid = new Grid();
            Grid.SetRow(navigationGrid, 0);
            var navigationFrame = new NavigationFrame
            {
                BackgroundColor = (Color)StaticResource("FindADoctorThemeColor"),
                Style = (Style)StaticResource("NavigationColorBreadCrumbFrame")
            };
            navigationGrid.Children.Add(navigationFrame);
            Background.Children.Add(navigationGrid);

            var headerGrid = new Grid { TranslationY = 5 };
            Grid.SetRow(headerGrid, 1);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var detailsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10)
            };
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var errorLayout = new StackLayout { Style = (Style)StaticResource("ErrorMessageStackLayout") };
            Grid.SetRow(errorLayout, 0);
            Grid.SetColumnSpan(errorLayout, 2);
            errorLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowError");

            var errorLabel = new Label
            {
                Text = (string)new TranslateExtension { Text = "ErrorMessageSystemIssue" }.ProvideValue(null),
                AutomationId = "ProviderDetails_Error_Tag",
                TextColor = (Color)StaticResource("ErrorColor"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            errorLayout.Children.Add(errorLabel);
            detailsGrid.Children.Add(errorLayout);

            var providerImage = new Image
            {
                AutomationId = "ProviderDetails_ProviderPic_Image",
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(providerImage, 0);
            Grid.SetRow(providerImage, 0);
            providerImage.SetBinding(Image.SourceProperty, new Binding("ProviderDetails.ImageUri",
                converter: (IValueConverter)StaticResource("ImageUriToObjectConverter")));
            detailsGrid.Children.Add(providerImage);

            var nameLayout = new StackLayout { Padding = new Thickness(0, 0, 0, 15) };
            Grid.SetColumn(nameLayout, 1);
            Grid.SetRow(nameLayout, 0);

            var nameLabel = new Label
            {
                AutomationId = "ProviderDetails_NameHeader_Field",
                TextColor = (Color)StaticResource("DarkGrayColor"),
                Style = (Style)StaticResource("LabelBoldStyle")
            };
            nameLabel.SetBinding(Label.TextProperty, "ProviderDetails.Name");
            nameLayout.Children.Add(nameLabel);

            var specialtiesLabel = new Label
            {
                AutomationId = "ProviderDetails_SpecialtiesHeader_Field",
                TextColor = (Color)StaticResource("DarkGrayColor"),
                Style = (Style)StaticResource("ValueRegularStyle")
            };
            specialtiesLabel.SetBinding(Label.TextProperty, new Binding("ProviderDetails.Specialties",
                converter: (IValueConverter)StaticResource("StringArrayToStringConverter")));
            nameLayout.Children.Add(specialtiesLabel);

            detailsGrid.Children.Add(nameLayout);
            headerGrid.Children.Add(detailsGrid);
            Background.Children.Add(headerGrid);

            Content = new Grid { RowSpacing = 0 };
            Grid.SetRow(Content, 2);
            Content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var facilitiesGrid = new Grid();
            Grid.SetRow(facilitiesGrid, 0);

            var facilitiesList = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                HeaderSize = 100,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            facilitiesList.SetBinding(SfListView.ItemsSourceProperty, "ProviderDetails.Facilities");
            facilitiesList.SetBinding(VisualElement.IsVisibleProperty, new Binding("ProviderDetails.Facilities.Count",
                converter: (IValueConverter)StaticResource("CountToBoolConverter")));

            var facilityTemplate = new DataTemplate();
            var facilityTemplateLoader = new FacilityItemTemplate
            {
                parentValues = new object[] { facilityTemplate, facilitiesList, facilitiesGrid, Content, Background, Master, this },
                root = this
            };
            ((IDataTemplate)facilityTemplate).LoadTemplate = facilityTemplateLoader.LoadDataTemplate;
            facilitiesList.ItemTemplate = facilityTemplate;

            facilitiesGrid.Children.Add(facilitiesList);
            Content.Children.Add(facilitiesGrid);
            Background.Children.Add(Content);
            Master.Children.Add(Background);

            LoadingSplash = new Grid
            {
                BackgroundColor = (Color)StaticResource("BlackColor"),
                Opacity = 0.2
            };
            Grid.SetRow(LoadingSplash, 0);
            LoadingSplash.SetBinding(VisualElement.IsVisibleProperty, "ShowInitLoad");

            var iosIndicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Box,
                Style = (Style)StaticResource("LoadingIndicator"),
                TextColor = (Color)StaticResource("WhiteColor"),
                Duration = 2f
            };
            Grid.SetRow(iosIndicator, 0);
            Grid.SetColumn(iosIndicator, 0);
            Grid.SetColumnSpan(iosIndicator, 2);

            var androidIndicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Box,
                Style = (Style)StaticResource("LoadingIndicator"),
                TextColor = (Color)StaticResource("WhiteColor"),
                Duration = 2f,
                Margin = new Thickness(25)
            };

            var loadingIndicator = new OnPlatform<View>();
            loadingIndicator.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iosIndicator });
            loadingIndicator.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = androidIndicator });
            LoadingSplash.Children.Add(loadingIndicator);
            Master.Children.Add(LoadingSplash);

            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);
            ((INameScope)nameScope).RegisterName("ProviderDetailsView1", this);
            ((INameScope)nameScope).RegisterName("Master", Master);
            ((INameScope)nameScope).RegisterName("Background", Background);
            ((INameScope)nameScope).RegisterName("Content", Content);
            ((INameScope)nameScope).RegisterName("LoadingSplash", LoadingSplash);

            SetValue(ContentProperty, Master);
        }
    }
}
