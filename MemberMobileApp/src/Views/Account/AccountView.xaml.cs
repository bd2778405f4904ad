/*
 * Builds a login page entirely in code, wiring every field, switch, link and button to the
 * auto-wired view model through bindings and commands. Platform-specific entries and busy
 * indicators are chosen via OnPlatform. A dimmed loading overlay shares one grid cell with the
 * form, and the whole tree becomes the page content inside a scroll view.
 */
using MemberMobileApp.Behaviors;
using MemberMobileApp.Controls;
using MemberMobileApp.Effects;
using MemberMobileApp.Helpers;
using MemberMobileApp.ViewModels.Base;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IosPage = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace MemberMobileApp.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountView: Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Single-row grid holding Background and LoadingSplash in the same cell, so the splash
        /// overlays the form.
        /// </summary>
        private Grid Master;
        private Grid Background;
        /// <summary>
        /// Hides ContentPage.Content; this is the form grid in row 2, and the page content itself
        /// is set through base.Content.
        /// </summary>
        private new Grid Content;
        /// <summary>
        /// Each iOS/Android pair binds the same view-model property; OnPlatform places only the
        /// running platform's entry in its frame.
        /// </summary>
        private Entry UserNameiOS;
        private ExtendedEntry UserNameAndroid;
        private Entry PasswordiOS;
        private ExtendedEntry PasswordAndroid;
        private Grid LoadingSplash;

        public AccountView()
        {
            InitializeComponent();
        }

        private static object FindResource(string key)
        {
            // A missing key throws here rather than returning null.
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // Runs the markup extension outside XAML, passing a null service provider.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Background and LoadingSplash bind ShowInitLoad with opposite sense, so only one shows at
        /// a time.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            SetValue(NavigationBarAttachedProperty.TextColorProperty, FindResource("DarkGrayColor"));
            SetValue(NavigationPage.BackButtonTitleProperty, "");
            // Added before the control template is set, so the item takes the page's binding context.
            var loginToolbarItem = new ToolbarItem { Text = "Login" };
            loginToolbarItem.SetBinding(MenuItem.CommandProperty, "LoginCommand");
            ToolbarItems.Add(loginToolbarItem);
            ControlTemplate = (ControlTemplate)FindResource("MainPageTemplate");
            SetValue(IosPage.UseSafeAreaProperty, true);

            var scrollView = new ScrollView();

            Master = new Grid();
            Master.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Background = new Grid { RowSpacing = 0 };
            Grid.SetRow(Background, 0);
            Background.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ShowInitLoad", converter: (IValueConverter)FindResource("InverseBoolConverter")));
            Background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            Background.RowDefinitions.Add(new RowDefinition { Height = new GridLength(150) });
            Background.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Background.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var navigationGrid = new Grid();
            Grid.SetRow(navigationGrid, 0);
            var navigationFrame = new NavigationFrame
            {
                BackgroundColor = (Color)FindResource("WhiteColor"),
                Style = (Style)FindResource("NavigationColorBreadCrumbFrame")
            };
            navigationGrid.Children.Add(navigationFrame);
            Background.Children.Add(navigationGrid);

            var backgroundImage = new Image
            {
                TranslationY = 5,
                Aspect = Aspect.AspectFill
            };
            Grid.SetRow(backgroundImage, 1);
            backgroundImage.SetBinding(Image.SourceProperty, "BackgroundImage.Source");
            Background.Children.Add(backgroundImage);

            var headerGrid = new Grid { TranslationY = 5 };
            Grid.SetRow(headerGrid, 1);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var headerStack = new StackLayout
            {
                Padding = new Thickness(20),
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            headerGrid.Children.Add(headerStack);
            Background.Children.Add(headerGrid);

            Content = new Grid { RowSpacing = 0 };
            Grid.SetRow(Content, 2);
            Content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var formGrid = new Grid();
            Grid.SetRow(formGrid, 0);
            var formStack = new StackLayout { Padding = new Thickness(0, 20) };

            var loginErrorLabel = new Label
            {
                Text = "Invalid username and/or password. Please try again.",
                AutomationId = "Login_Error_Tag",
                TextColor = (Color)FindResource("ErrorColor"),
                Margin = new Thickness(16, 0)
            };
            loginErrorLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowLoginError");
            formStack.Children.Add(loginErrorLabel);

            var emailLabel = new Label
            {
                AutomationId = "Login_Email_Tag",
                Text = Translate("EmailLabel"),
                Margin = new Thickness(16, 0),
                FontSize = (double)FindResource("LargeSize"),
                Style = (Style)FindResource("LabelRegularStyle")
            };
            formStack.Children.Add(emailLabel);

            var userNameFrame = new InputFrame
            {
                Style = (Style)FindResource("SearchFrameStyle"),
                Margin = new Thickness(16, 0)
            };
            UserNameiOS = new Entry
            {
                AutomationId = "Login_Email_Field",
                Keyboard = Keyboard.Email
            };
            UserNameiOS.SetBinding(Entry.TextProperty, new Binding("UserName", BindingMode.TwoWay));
            UserNameiOS.Style = (Style)FindResource("SfAutoCompleteStyle");
            UserNameAndroid = new ExtendedEntry
            {
                AutomationId = "Login_Email_Field",
                Keyboard = Keyboard.Email
            };
            UserNameAndroid.SetBinding(Entry.TextProperty, new Binding("UserName", BindingMode.TwoWay));
            UserNameAndroid.TextColor = (Color)FindResource("DarkGrayColor");
            UserNameAndroid.FontSize = (double)FindResource("MediumSize");
            UserNameAndroid.Style = (Style)FindResource("SfAutoCompleteStyle");
            var userNamePlatform = new OnPlatform<View>();
            userNamePlatform.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = UserNameiOS });
            userNamePlatform.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = UserNameAndroid });
            userNameFrame.Content = userNamePlatform;
            formStack.Children.Add(userNameFrame);

            var passwordLabel = new Label
            {
                Text = Translate("PasswordLabel"),
                AutomationId = "Login_Psw_Tag",
                Margin = new Thickness(16, 16, 16, 0),
                FontSize = (double)FindResource("LargeSize"),
                Style = (Style)FindResource("LabelRegularStyle")
            };
            formStack.Children.Add(passwordLabel);

            var passwordFrame = new InputFrame
            {
                Style = (Style)FindResource("SearchFrameStyle"),
                Margin = new Thickness(16, 0)
            };
            PasswordiOS = new Entry
            {
                AutomationId = "Login_Psw_Field",
                IsPassword = true
            };
            PasswordiOS.SetBinding(Entry.TextProperty, new Binding("Password", BindingMode.TwoWay));
            PasswordiOS.Style = (Style)FindResource("SfAutoCompleteStyle");
            PasswordAndroid = new ExtendedEntry
            {
                AutomationId = "Login_Psw_Field",
                IsPassword = true
            };
            PasswordAndroid.SetBinding(Entry.TextProperty, new Binding("Password", BindingMode.TwoWay));
            PasswordAndroid.TextColor = (Color)FindResource("DarkGrayColor");
            PasswordAndroid.FontSize = (double)FindResource("MediumSize");
            PasswordAndroid.Style = (Style)FindResource("SfAutoCompleteStyle");
            var passwordPlatform = new OnPlatform<View>();
            passwordPlatform.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = PasswordiOS });
            passwordPlatform.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = PasswordAndroid });
            passwordFrame.Content = passwordPlatform;
            formStack.Children.Add(passwordFrame);

            var saveUsernameStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(32, 5)
            };
            saveUsernameStack.SetBinding(VisualElement.IsVisibleProperty, "IsSaveUsernameSwitchVisible");
            var saveUsernameGrid = new Grid();
            saveUsernameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            saveUsernameGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var saveUsernameSwitch = new Switch { AutomationId = "SaveUsername_Switch" };
            Grid.SetColumn(saveUsernameSwitch, 0);
            saveUsernameSwitch.SetBinding(Switch.IsToggledProperty, new Binding("IsSaveUsernameChecked", BindingMode.TwoWay));
            saveUsernameSwitch.SetValue(ChangeColorSwitchEffect.TrueColorProperty, FindResource("BlueButtonColor"));
            saveUsernameSwitch.SetValue(ChangeColorSwitchEffect.FalseColorProperty, Color.LightGray);
            saveUsernameSwitch.SetValue(ChangeColorSwitchEffect.ThumbColorProperty, Color.LightGray);
            saveUsernameGrid.Children.Add(saveUsernameSwitch);
            var saveUsernameLabel = new Label
            {
                Text = "Save Email/Username",
                FontSize = (double)FindResource("MediumSize"),
                TextColor = (Color)FindResource("GrayColor"),
                Style = (Style)FindResource("LabelRegularStyle")
            };
            Grid.SetColumn(saveUsernameLabel, 1);
            saveUsernameGrid.Children.Add(saveUsernameLabel);
            saveUsernameStack.Children.Add(saveUsernameGrid);
            formStack.Children.Add(saveUsernameStack);

            var biometricsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(32, 5)
            };
            biometricsStack.SetBinding(VisualElement.IsVisibleProperty, "IsBiometricsSwitchVisible");
            var biometricsGrid = new Grid();
            biometricsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            biometricsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var biometricsSwitch = new Switch { AutomationId = "AssociateBiometricsWithLogin_Switch" };
            Grid.SetColumn(biometricsSwitch, 0);
            biometricsSwitch.SetBinding(Switch.IsToggledProperty, new Binding("IsBiometricsChecked", BindingMode.TwoWay));
            biometricsSwitch.SetValue(ChangeColorSwitchEffect.TrueColorProperty, FindResource("BlueButtonColor"));
            biometricsSwitch.SetValue(ChangeColorSwitchEffect.FalseColorProperty, Color.LightGray);
            biometricsSwitch.SetValue(ChangeColorSwitchEffect.ThumbColorProperty, Color.LightGray);
            var biometricToggledBehavior = new EventToCommandBehavior();
            biometricToggledBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Toggled");
            biometricToggledBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "BiometricToggledCommand");
            biometricsSwitch.Behaviors.Add(biometricToggledBehavior);
            biometricsGrid.Children.Add(biometricsSwitch);
            var biometricsLabel = new Label
            {
                FontSize = (double)FindResource("MediumSize"),
                TextColor = (Color)FindResource("GrayColor"),
                Style = (Style)FindResource("LabelRegularStyle")
            };
            Grid.SetColumn(biometricsLabel, 1);
            var biometricsText = new OnPlatform<string>();
            biometricsText.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = "Associate login with Touch / Face ID" });
            biometricsText.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = "Associate login with Fingerprint Auth" });
            biometricsLabel.Text = biometricsText;
            biometricsGrid.Children.Add(biometricsLabel);
            biometricsStack.Children.Add(biometricsGrid);
            formStack.Children.Add(biometricsStack);

            formGrid.Children.Add(formStack);
            Content.Children.Add(formGrid);
            Background.Children.Add(Content);

            var buttonsGrid = new Grid();
            Grid.SetRow(buttonsGrid, 3);
            var buttonsStack = new StackLayout { Padding = new Thickness(16, 16, 16, 32) };

            var loginButtonFrame = new ButtonFrame
            {
                Style = (Style)FindResource("ButtonFrameStyle"),
                BackgroundColor = (Color)FindResource("BlueButtonColor"),
                Margin = new Thickness(0, 0, 0, 16)
            };
            var loginButton = new Button
            {
                Text = Translate("LoginButton"),
                Style = (Style)FindResource("FrameStyledButton")
            };
            loginButton.SetBinding(Button.CommandProperty, "LoginCommand");
            loginButtonFrame.Content = loginButton;
            buttonsStack.Children.Add(loginButtonFrame);

            var linksStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var createAccountLabel = new Label
            {
                Text = "Create account",
                TextColor = (Color)FindResource("BlueButtonColor"),
                HorizontalOptions = LayoutOptions.Center
            };
            var registerTap = new TapGestureRecognizer();
            registerTap.SetBinding(TapGestureRecognizer.CommandProperty, "RegisterCommand");
            createAccountLabel.GestureRecognizers.Add(registerTap);
            linksStack.Children.Add(createAccountLabel);
            var separatorLabel = new Label
            {
                Text = "|",
                TextColor = (Color)FindResource("DarkGrayColor")
            };
            linksStack.Children.Add(separatorLabel);
            var forgotPasswordLabel = new Label
            {
                Text = "Forgot password?",
                TextColor = (Color)FindResource("BlueButtonColor"),
                HorizontalOptions = LayoutOptions.Center
            };
            var forgotPasswordTap = new TapGestureRecognizer();
            forgotPasswordTap.SetBinding(TapGestureRecognizer.CommandProperty, "ForgotPasswordCommand");
            forgotPasswordLabel.GestureRecognizers.Add(forgotPasswordTap);
            linksStack.Children.Add(forgotPasswordLabel);
            buttonsStack.Children.Add(linksStack);

            var legalStack = new StackLayout
            {
                Margin = new Thickness(0, 25, 0, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var privacyPolicyFrame = new ButtonFrame
            {
                Style = (Style)FindResource("ButtonFrameStyle2"),
                BackgroundColor = (Color)FindResource("LightGrayColor"),
                Margin = new Thickness(0, 0, 0, 16)
            };
            var privacyPolicyButton = new Button
            {
                Text = "Privacy Policy",
                Style = (Style)FindResource("GrayStyledButton")
            };
            privacyPolicyButton.SetBinding(Button.CommandProperty, "PrivacyPolicyCommand");
            privacyPolicyFrame.Content = privacyPolicyButton;
            legalStack.Children.Add(privacyPolicyFrame);
            var disclaimerFrame = new ButtonFrame
            {
                Style = (Style)FindResource("ButtonFrameStyle2"),
                BackgroundColor = (Color)FindResource("LightGrayColor"),
                Margin = new Thickness(0, 0, 0, 16)
            };
            var disclaimerButton = new Button
            {
                Text = "Disclaimer",
                Style = (Style)FindResource("GrayStyledButton")
            };
            disclaimerButton.SetBinding(Button.CommandProperty, "DisclaimerCommand");
            disclaimerFrame.Content = disclaimerButton;
            legalStack.Children.Add(disclaimerFrame);
            buttonsStack.Children.Add(legalStack);

            buttonsGrid.Children.Add(buttonsStack);
            Background.Children.Add(buttonsGrid);
            Master.Children.Add(Background);

            LoadingSplash = new Grid
            {
                BackgroundColor = (Color)FindResource("BlackColor"),
                Opacity = 0.3
            };
            Grid.SetRow(LoadingSplash, 0);
            LoadingSplash.SetBinding(VisualElement.IsVisibleProperty, "ShowInitLoad");

            var busyIndicatoriOS = new SfBusyIndicator { AnimationType = AnimationTypes.Box };
            Grid.SetRow(busyIndicatoriOS, 0);
            Grid.SetColumn(busyIndicatoriOS, 0);
            Grid.SetColumnSpan(busyIndicatoriOS, 2);
            busyIndicatoriOS.Style = (Style)FindResource("LoadingIndicator");
            busyIndicatoriOS.TextColor = (Color)FindResource("WhiteColor");
            busyIndicatoriOS.SetValue(SfBusyIndicator.DurationProperty, 2f);

            var busyIndicatorAndroid = new SfBusyIndicator { AnimationType = AnimationTypes.Box };
            busyIndicatorAndroid.Style = (Style)FindResource("LoadingIndicator");
            busyIndicatorAndroid.TextColor = (Color)FindResource("WhiteColor");
            busyIndicatorAndroid.SetValue(SfBusyIndicator.DurationProperty, 2f);
            busyIndicatorAndroid.Margin = new Thickness(25);

            var busyIndicatorPlatform = new OnPlatform<View>();
            busyIndicatorPlatform.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = busyIndicatoriOS });
            busyIndicatorPlatform.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = busyIndicatorAndroid });
            LoadingSplash.Children.Add(busyIndicatorPlatform);
            Master.Children.Add(LoadingSplash);

            scrollView.Content = Master;
            base.Content = scrollView;
        }
    }
}
