/*
 * Builds the referral list page in code: a top filter drawer wraps a sort control, a paged list
 * and empty, error, offline and loading overlays, all bound to the auto-wired view model.
 */
using System.Collections.Generic;
using MemberMobileApp.ViewModels.Referrals;

using MemberMobileApp.Behaviors;
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using MemberMobileApp.ViewModels.Base;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Referrals
{
    public partial class ReferralHeaderView : ContentPage
    {
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            SetValue(NavigationBarAttachedProperty.TextColorProperty, GetResource("DarkGrayColor"));
            NavigationPage.SetBackButtonTitle(this, "");
            ControlTemplate = (ControlTemplate)GetResource("MainPageTemplate");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var drawer = new SfNavigationDrawer
            {
                DrawerHeaderHeight = 0,
                DrawerFooterHeight = 0,
                Position = Position.Top
            };
            drawer.SetBinding(SfNavigationDrawer.IsOpenProperty, new Binding("IsFilterOpen", BindingMode.TwoWay));

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var mainGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(mainGrid, 0);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var breadCrumbGrid = new Grid();
            Grid.SetRow(breadCrumbGrid, 0);
            var navigationFrame = new NavigationFrame
            {
                BackgroundColor = (Color)GetResource("ReferralThemeColor"),
                Style = (Style)GetResource("NavigationColorBreadCrumbFrame")
            };
            breadCrumbGrid.Children.Add(navigationFrame);
            mainGrid.Children.Add(breadCrumbGrid);

            var sortGrid = new Grid { TranslationY = 5 };
            Grid.SetRow(sortGrid, 1);
            sortGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            sortGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35) });
            sortGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

            SortPicker = new Picker
            {
                StyleId = "SortPicker",
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false
            };

            var sortLayout = new StackLayout();
            Grid.SetColumn(sortLayout, 1);
            var sortTap = new TapGestureRecognizer { CommandParameter = SortPicker };
            sortTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenSortPickerCommand");
            sortLayout.GestureRecognizers.Add(sortTap);

            var sortIcon = new FontAwesomeIcon
            {
                Text = FontAwesomeIcon.FASortAmountAsc,
                FontSize = (double)GetResource("LargeSize"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = (Color)GetResource("GrayColor"),
                TranslationY = -5
            };
            sortLayout.Children.Add(sortIcon);

            SortPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SortByValue", BindingMode.OneWayToSource));
            SortPicker.Items.Add("");
            SortPicker.Items.Add("By Status");
            SortPicker.Items.Add("By Member Name");
            SortPicker.Items.Add("By Start Date");
            SortPicker.Items.Add("By Type of Service");

            var sortBehavior = new EventToCommandBehavior();
            sortBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");
            sortBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SortListCommand");
            sortBehavior.SetValue(EventToCommandBehavior.CommandParameterProperty, SortPicker);
            SortPicker.Behaviors.Add(sortBehavior);
            sortLayout.Children.Add(SortPicker);

            sortGrid.Children.Add(sortLayout);
            mainGrid.Children.Add(sortGrid);

            var listHostGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(listHostGrid, 2);
            listHostGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var listContainerGrid = new Grid();
            Grid.SetRow(listContainerGrid, 0);

            var resultsGrid = new Grid();
            resultsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var listLayout = new StackLayout { Spacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(listLayout, 0);

            var referralList = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                LoadMoreOption = LoadMoreOption.Manual
            };
            referralList.SetBinding(SfListView.ItemsSourceProperty, "ReferralHeaderResult");
            referralList.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ReferralHeaderResult.Count", converter: (IValueConverter)GetResource("CountToBoolConverter")));
            referralList.SetBinding(SfListView.LoadMoreCommandProperty, "LoadMoreCommand");

            var itemTappedBehavior = new EventToCommandBehavior
            {
                EventArgsConverter = (IValueConverter)GetResource("ItemTappedEventArgsConverter")
            };
            itemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "GoToDetailsCommand");
            referralList.Behaviors.Add(itemTappedBehavior);

            referralList.LoadMoreTemplate = new DataTemplate(CreateResultsFooterCell);
            referralList.ItemTemplate = new DataTemplate(CreateReferralCell);

            listLayout.Children.Add(referralList);
            resultsGrid.Children.Add(listLayout);

            var noResultsLayout = new StackLayout { Margin = new Thickness(20, 10) };
            Grid.SetRow(noResultsLayout, 0);
            noResultsLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowNoResults");
            var noResultsLabel = new Label
            {
                Text = "We were unable to find any results. Please try again.",
                Style = (Style)GetResource("LabelRegularStyle"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            noResultsLayout.Children.Add(noResultsLabel);
            resultsGrid.Children.Add(noResultsLayout);

            var errorLayout = new StackLayout { Style = (Style)GetResource("ErrorMessageStackLayout") };
            Grid.SetRow(errorLayout, 0);
            errorLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowError");
            var errorLabel = new Label
            {
                Text = Translate("ErrorMessageSystemIssue"),
                TextColor = (Color)GetResource("ErrorColor"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            errorLayout.Children.Add(errorLabel);
            resultsGrid.Children.Add(errorLayout);

            var noConnectionLayout = new StackLayout { Padding = new Thickness(50) };
            Grid.SetRow(noConnectionLayout, 0);
            noConnectionLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowNoConnection");
            var noConnectionIcon = new FontAwesomeIcon
            {
                Text = FontAwesomeIcon.FAWifi,
                FontSize = (double)GetResource("BigSize"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            noConnectionLayout.Children.Add(noConnectionIcon);
            var noConnectionLabel = new Label
            {
                Text = Translate("ErrorMessageOffline"),
                Style = (Style)GetResource("LabelRegularStyle"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            noConnectionLayout.Children.Add(noConnectionLabel);
            resultsGrid.Children.Add(noConnectionLayout);

            listContainerGrid.Children.Add(resultsGrid);
            listHostGrid.Children.Add(listContainerGrid);
            mainGrid.Children.Add(listHostGrid);
            contentGrid.Children.Add(mainGrid);

            var loadingGrid = new Grid
            {
                BackgroundColor = (Color)GetResource("BlackColor"),
                Opacity = 0.2
            };
            Grid.SetRow(loadingGrid, 0);
            loadingGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowInitLoad");

            var iosBusyIndicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Box,
                Style = (Style)GetResource("LoadingIndicator"),
                TextColor = (Color)GetResource("WhiteColor"),
                Duration = 2
            };
            Grid.SetRow(iosBusyIndicator, 0);
            Grid.SetColumn(iosBusyIndicator, 0);
            Grid.SetColumnSpan(iosBusyIndicator, 2);

            var androidBusyIndicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Box,
                Style = (Style)GetResource("LoadingIndicator"),
                TextColor = (Color)GetResource("WhiteColor"),
                Duration = 2,
                Margin = new Thickness(25)
            };

            var busyIndicator = new OnPlatform<View>();
            busyIndicator.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iosBusyIndicator });
            busyIndicator.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = androidBusyIndicator });
            loadingGrid.Children.Add(busyIndicator);
            contentGrid.Children.Add(loadingGrid);

            drawer.ContentView = contentGrid;

            var drawerGrid = new Grid
            {
                BackgroundColor = Color.WhiteSmoke,
                RowSpacing = 0
            };
            drawerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            drawerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            drawerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            drawerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var filterHeader = new StackLayout
            {
                Padding = new Thickness(8),
                BackgroundColor = (Color)GetResource("BackgroundColor"),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(filterHeader, 0);
            var filterLabel = new Label
            {
                Text = "Filter",
                FontSize = (double)GetResource("ExtraBigSize"),
                TextColor = (Color)GetResource("GrayColor"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            filterHeader.Children.Add(filterLabel);
            drawerGrid.Children.Add(filterHeader);

            drawer.DrawerContentView = new ScrollView { Content = drawerGrid };

            Content = drawer;
        }

        private static object GetResource(string key)
        {
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // Calls the translation markup extension directly, with no service provider, to get
            // the translated text in code.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
