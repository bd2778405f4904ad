using System;
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using Xamarin.Forms;

namespace MemberMobileApp.Views.ProviderDirectory
{
    public partial class ProviderDetailsView : ContentPage
    {
        /// <summary>
        /// The loader of the facilities list's item template: it builds the cell with
        /// LoadDataTemplate.
        /// </summary>
        private class FacilityItemTemplate
        {
            internal object[] parentValues;
            internal ProviderDetailsView root;

            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>
        /// Builds the per-provider list cell in code; each bound control reads from the cell's
        /// BindingContext (one provider item), so the paths below must match that item's
        /// properties. Every resource key used here must exist in Application.Current.Resources or
        /// the lookup throws when the cell is created.
        /// </summary>
        private object LoadDataTemplate()
        {
            var templateViewCell = new ViewCell();
            var templateGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["ThemeListViewBackgroundColor"],
                Padding = new Thickness(5, 5, 5, 0),
            };

            // Single star row lets the white background grid fill the cell, with the themed outer
            // padding showing as a gap between entries.
            templateGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            var BackgroundGrid = new Grid
            {
                BackgroundColor = Color.White,
            };

            BackgroundGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            BackgroundGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            BackgroundGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            // The 8:2 star split gives the address block 80% of the width and the directions
            // button 20%; rows 0 and 2 span both columns.
            BackgroundGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            BackgroundGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            var ProviderDetailsStackLayout0 = new StackLayout
            {
                Margin = new Thickness(10, 10),
            };
            Grid.SetRow(ProviderDetailsStackLayout0, 0);
            Grid.SetColumn(ProviderDetailsStackLayout0, 0);
            // The name spans both columns because nothing else occupies row 0.
            Grid.SetColumnSpan(ProviderDetailsStackLayout0, 2);

            var ProviderDetailsLabel0 = new Label
            {
                AutomationId = "ProviderDetails_Name_Field",
                Style = (Style)Application.Current.Resources["LabelBoldStyle"],
                TextColor = Color.Black,
            };
            ProviderDetailsLabel0.SetBinding(Label.TextProperty, new Binding { Path = "Name" });
            ProviderDetailsStackLayout0.Children.Add(ProviderDetailsLabel0);
            BackgroundGrid.Children.Add(ProviderDetailsStackLayout0);
            var ProviderDetailsStackLayout1 = new StackLayout
            {
                Margin = new Thickness(10, 10),
            };
            Grid.SetRow(ProviderDetailsStackLayout1, 1);
            Grid.SetColumn(ProviderDetailsStackLayout1, 0);

            var ProviderDetailsLabel1 = new Label
            {
                AutomationId = "ProviderDetails_Address1_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            ProviderDetailsLabel1.SetBinding(Label.TextProperty, new Binding { Path = "Address1" });
            ProviderDetailsStackLayout1.Children.Add(ProviderDetailsLabel1);
            var ProviderDetailsLabel2 = new Label
            {
                AutomationId = "ProviderDetails_Address2_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            ProviderDetailsLabel2.SetBinding(Label.TextProperty, new Binding { Path = "Address2" });
            // Address2 is optional; the converter hides the label when it is null so no empty line
            // takes up space.
            ProviderDetailsLabel2.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Address2", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            ProviderDetailsStackLayout1.Children.Add(ProviderDetailsLabel2);
            var ProviderDetailsLabel3 = new Label
            {
                AutomationId = "ProviderDetails_CityStateZip1_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            ProviderDetailsLabel3.SetBinding(Label.TextProperty, new Binding { Path = "CityStateZip" });
            ProviderDetailsStackLayout1.Children.Add(ProviderDetailsLabel3);
            // The plans accepted at the facility open on their own page, through the page's view
            // model like the directions tap.
            var plansLabel = new Label
            {
                Text = "Plans accepted",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
                TextColor = (Color)Application.Current.Resources["BlueButtonColor"],
            };
            var plansTapGesture = new TapGestureRecognizer();
            plansTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.GotoLocationsCommand" });
            plansTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
            plansLabel.GestureRecognizers.Add(plansTapGesture);
            ProviderDetailsStackLayout1.Children.Add(plansLabel);
            BackgroundGrid.Children.Add(ProviderDetailsStackLayout1);
            var ProviderDetailsStackLayout2 = new StackLayout
            {
                Margin = new Thickness(0, 5, 10, 0),
            };
            Grid.SetRow(ProviderDetailsStackLayout2, 1);
            Grid.SetColumn(ProviderDetailsStackLayout2, 1);

            var ProviderDetailsImage0 = new Image
            {
                Source = new ImageResourceExtension
                {
                    Source = "MemberMobileApp.images.MapDirection.png"
                }.ProvideValue(null) as ImageSource,
                HeightRequest = 25,
                WidthRequest = 25,
            };

            var directionTapGesture = new TapGestureRecognizer();
            // The command lives on the page's view model, not on the provider item, so the binding
            // is sourced from the page itself; a plain "DirectionCommand" path would resolve
            // against the item and find nothing.
            directionTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.DirectionCommand" });
            // Path "." passes the whole provider item to the direction command, so the command
            // receives the item and not a single field.
            directionTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
            ProviderDetailsImage0.GestureRecognizers.Add(directionTapGesture);
            ProviderDetailsStackLayout2.Children.Add(ProviderDetailsImage0);
            var ProviderDetailsLabel4 = new Label
            {
                Text = "Directions",
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            };

            ProviderDetailsStackLayout2.Children.Add(ProviderDetailsLabel4);
            BackgroundGrid.Children.Add(ProviderDetailsStackLayout2);
            var ProviderDetailsStackLayout3 = new StackLayout
            {
                Margin = new Thickness(10, 5, 0, 10),
            };
            Grid.SetRow(ProviderDetailsStackLayout3, 2);
            Grid.SetColumn(ProviderDetailsStackLayout3, 0);
            Grid.SetColumnSpan(ProviderDetailsStackLayout3, 2);

            var ProviderDetailsGrid0 = new Grid();

            ProviderDetailsGrid0.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            ProviderDetailsGrid0.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            ProviderDetailsGrid0.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            // A fixed 12-unit column holds the icons so the phone, fax and distance text line up
            // in the star column regardless of glyph width.
            ProviderDetailsGrid0.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Absolute) });
            ProviderDetailsGrid0.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var ProviderDetailsLabel5 = new Label
            {
                Text = FontAwesomeIcon.FAPhone,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(ProviderDetailsLabel5, 0);
            Grid.SetColumn(ProviderDetailsLabel5, 0);
            // The icon and its text label share the same visibility binding, so both appear or
            // disappear together; change one and the other must follow.
            ProviderDetailsLabel5.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedPhone", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });

            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel5);
            var ProviderDetailsLabel6 = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
                TextColor = Color.Blue,
            };
            Grid.SetRow(ProviderDetailsLabel6, 0);
            Grid.SetColumn(ProviderDetailsLabel6, 1);
            // StringFormat only applies when the value is non-null; the label is hidden separately
            // when FormattedPhone is null so the "Phone:" prefix never shows alone.
            ProviderDetailsLabel6.SetBinding(Label.TextProperty, new Binding { StringFormat = "Phone: {0}", Path = "FormattedPhone" });
            ProviderDetailsLabel6.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedPhone", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            var phoneTapGesture = new TapGestureRecognizer();
            phoneTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "Phone" });
            // Same reasoning as the direction tap: the dialer command is read from the page's
            // BindingContext, while the parameter stays bound to the item's raw Phone value rather
            // than the formatted text shown to the user.
            phoneTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.PhoneDialerCommand" });
            ProviderDetailsLabel6.GestureRecognizers.Add(phoneTapGesture);
            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel6);
            var ProviderDetailsLabel7 = new Label
            {
                Text = FontAwesomeIcon.FAFax,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                FontSize = (double)Application.Current.Resources["LittleSize"],
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(ProviderDetailsLabel7, 1);
            Grid.SetColumn(ProviderDetailsLabel7, 0);
            // Fax row mirrors the phone row: icon and text are both tied to FormattedFax through
            // the same converter.
            ProviderDetailsLabel7.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedFax", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });

            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel7);
            var ProviderDetailsLabel8 = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            Grid.SetRow(ProviderDetailsLabel8, 1);
            Grid.SetColumn(ProviderDetailsLabel8, 1);
            ProviderDetailsLabel8.SetBinding(Label.TextProperty, new Binding { StringFormat = "FAX: {0}", Path = "FormattedFax" });
            ProviderDetailsLabel8.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedFax", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel8);
            var ProviderDetailsLabel9 = new Label
            {
                Text = FontAwesomeIcon.FAMapMarker,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                AutomationId = "ProviderDetails_Distance_Field",
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(ProviderDetailsLabel9, 2);
            Grid.SetColumn(ProviderDetailsLabel9, 0);
            // Both distance controls show only when the facility has a Distance.
            ProviderDetailsLabel9.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Distance", Converter = (IValueConverter)Application.Current.Resources["NullNumberVisibilityConverter"] });

            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel9);
            var ProviderDetailsLabel10 = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            Grid.SetRow(ProviderDetailsLabel10, 2);
            Grid.SetColumn(ProviderDetailsLabel10, 1);
            // F2 always gives two decimals, for example 3.456 is shown as "3.46 mi".
            ProviderDetailsLabel10.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:F2} mi", Path = "Distance" });
            ProviderDetailsLabel10.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Distance", Converter = (IValueConverter)Application.Current.Resources["NullNumberVisibilityConverter"] });
            ProviderDetailsGrid0.Children.Add(ProviderDetailsLabel10);
            ProviderDetailsStackLayout3.Children.Add(ProviderDetailsGrid0);
            BackgroundGrid.Children.Add(ProviderDetailsStackLayout3);
            templateGrid.Children.Add(BackgroundGrid);
            templateViewCell.View = templateGrid;
            return templateViewCell;
        }
    }
}
