/*
 * Builds, in code, the cell that the provider details page shows for each facility in its list.
 * FacilityItemTemplate is the loader handed to the list's template, and it forwards to the page's
 * LoadDataTemplate, which creates a new ViewCell tree on every call. Each cell's controls bind to
 * the facility item set as the cell's context. Its three tap gestures instead take their commands
 * from the page's own BindingContext and pass along the item or its phone. Colors, styles, sizes
 * and converters are read from the application's resource dictionary, so those keys must exist,
 * with the cast types, before the first cell is built.
 */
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
            /// <summary>
            /// The page whose LoadDataTemplate builds each cell; LoadDataTemplate dereferences it,
            /// so it must be set before the template asks for a cell.
            /// </summary>
            internal ProviderDetailsView root;

            /// <summary>
            /// Returns object so it can serve as a template loader delegate; every call yields a
            /// separate ViewCell, not a shared instance.
            /// </summary>
            internal object LoadDataTemplate() => root.LoadDataTemplate();
        }

        /// <summary>
        /// Lays out a themed outer grid holding a white card with three rows: the name across the
        /// full width, then address and plans on the left beside directions on the right, then a
        /// nested phone, fax and distance grid. Nothing is bound to an item here; the list supplies
        /// each cell's BindingContext later.
        /// </summary>
        private object LoadDataTemplate()
        {
            var templateViewCell = new ViewCell();
            // Bottom padding is 0, so the gap between consecutive cards is only the next cell's
            // 5-unit top padding, showing the theme background color.
            var templateGrid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["ThemeListViewBackgroundColor"],
                Padding = new Thickness(5, 5, 5, 0),
            };

            // A single star row makes the white card fill the cell inside the padding.
            templateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var backgroundGrid = new Grid
            {
                BackgroundColor = Color.White,
            };

            backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Star widths 8 and 2 split the card 80/20; on a 400-unit wide card that gives 320 for
            // the address column and 80 for directions.
            backgroundGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            backgroundGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            var nameLayout = new StackLayout
            {
                Margin = new Thickness(10, 10),
            };
            Grid.SetRow(nameLayout, 0);
            Grid.SetColumn(nameLayout, 0);
            // Spanning both columns gives the name the full card width above the address and
            // directions split.
            Grid.SetColumnSpan(nameLayout, 2);

            var nameLabel = new Label
            {
                AutomationId = "ProviderDetails_Name_Field",
                Style = (Style)Application.Current.Resources["LabelBoldStyle"],
                TextColor = Color.Black,
            };
            // The path has no Source, so it resolves against the facility item the list assigns as
            // the cell's BindingContext.
            nameLabel.SetBinding(Label.TextProperty, new Binding { Path = "Name" });
            nameLayout.Children.Add(nameLabel);
            backgroundGrid.Children.Add(nameLayout);
            var addressLayout = new StackLayout
            {
                Margin = new Thickness(10, 10),
            };
            Grid.SetRow(addressLayout, 1);
            Grid.SetColumn(addressLayout, 0);

            var address1Label = new Label
            {
                AutomationId = "ProviderDetails_Address1_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            address1Label.SetBinding(Label.TextProperty, new Binding { Path = "Address1" });
            addressLayout.Children.Add(address1Label);
            var address2Label = new Label
            {
                AutomationId = "ProviderDetails_Address2_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            address2Label.SetBinding(Label.TextProperty, new Binding { Path = "Address2" });
            // Visibility is bound to the same Address2 value through the app's
            // NullVisibilityConverter, so the second address line's presence follows that field
            // per item.
            address2Label.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Address2", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            addressLayout.Children.Add(address2Label);
            var cityStateZipLabel = new Label
            {
                AutomationId = "ProviderDetails_CityStateZip1_Field",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            cityStateZipLabel.SetBinding(Label.TextProperty, new Binding { Path = "CityStateZip" });
            addressLayout.Children.Add(cityStateZipLabel);
            // The plans accepted at the facility open on their own page, through the page's view
            // model like the directions tap.
            var plansLabel = new Label
            {
                Text = "Plans accepted",
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
                TextColor = (Color)Application.Current.Resources["BlueButtonColor"],
            };
            var plansTapGesture = new TapGestureRecognizer();
            // Source = this routes the command lookup to the page's BindingContext rather than the
            // cell's item, since the item does not carry the command.
            plansTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.GotoLocationsCommand" });
            // Path "." passes the whole facility item as the command parameter, letting the page's
            // command know which facility was tapped.
            plansTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
            plansLabel.GestureRecognizers.Add(plansTapGesture);
            addressLayout.Children.Add(plansLabel);
            backgroundGrid.Children.Add(addressLayout);
            var directionsLayout = new StackLayout
            {
                Margin = new Thickness(0, 5, 10, 0),
            };
            Grid.SetRow(directionsLayout, 1);
            Grid.SetColumn(directionsLayout, 1);

            // The image extension is invoked directly in code with a null service provider, and
            // the result is cast with as, so anything other than an ImageSource leaves Source null
            // instead of throwing.
            var directionsImage = new Image
            {
                Source = new ImageResourceExtension
                {
                    Source = "MemberMobileApp.images.MapDirection.png"
                }.ProvideValue(null) as ImageSource,
                HeightRequest = 25,
                WidthRequest = 25,
            };

            var directionTapGesture = new TapGestureRecognizer();
            // Same pattern as the plans tap: command from the page's BindingContext, parameter is
            // the tapped facility item. Only the image carries the gesture, not the Directions
            // caption below it.
            directionTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.DirectionCommand" });
            directionTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "." });
            directionsImage.GestureRecognizers.Add(directionTapGesture);
            directionsLayout.Children.Add(directionsImage);
            var directionsLabel = new Label
            {
                Text = "Directions",
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            };

            directionsLayout.Children.Add(directionsLabel);
            backgroundGrid.Children.Add(directionsLayout);
            var contactLayout = new StackLayout
            {
                Margin = new Thickness(10, 5, 0, 10),
            };
            Grid.SetRow(contactLayout, 2);
            Grid.SetColumn(contactLayout, 0);
            Grid.SetColumnSpan(contactLayout, 2);

            var contactGrid = new Grid();

            contactGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contactGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contactGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // A fixed 12-unit first column keeps the phone, fax and map icons aligned, while the
            // star column gives the text the remaining width.
            contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12, GridUnitType.Absolute) });
            contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var phoneIcon = new Label
            {
                Text = FontAwesomeIcon.FAPhone,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(phoneIcon, 0);
            Grid.SetColumn(phoneIcon, 0);
            // The icon and its label each bind visibility to the same value, so a row's icon and
            // text appear or hide together.
            phoneIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedPhone", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });

            contactGrid.Children.Add(phoneIcon);
            var phoneLabel = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
                TextColor = Color.Blue,
            };
            Grid.SetRow(phoneLabel, 0);
            Grid.SetColumn(phoneLabel, 1);
            // StringFormat applies to the bound value, so a FormattedPhone of 555-0100 displays as
            // Phone: 555-0100.
            phoneLabel.SetBinding(Label.TextProperty, new Binding { StringFormat = "Phone: {0}", Path = "FormattedPhone" });
            phoneLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedPhone", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            var phoneTapGesture = new TapGestureRecognizer();
            // The display uses FormattedPhone but the dialer receives the Phone property, so the
            // command gets the item's Phone value and not the formatted display text.
            phoneTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding { Path = "Phone" });
            phoneTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding { Source = this, Path = "BindingContext.PhoneDialerCommand" });
            phoneLabel.GestureRecognizers.Add(phoneTapGesture);
            contactGrid.Children.Add(phoneLabel);
            var faxIcon = new Label
            {
                Text = FontAwesomeIcon.FAFax,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                FontSize = (double)Application.Current.Resources["LittleSize"],
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(faxIcon, 1);
            Grid.SetColumn(faxIcon, 0);
            faxIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedFax", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });

            contactGrid.Children.Add(faxIcon);
            var faxLabel = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            Grid.SetRow(faxLabel, 1);
            Grid.SetColumn(faxLabel, 1);
            // Unlike the phone row, the fax label has no gesture; it is display only.
            faxLabel.SetBinding(Label.TextProperty, new Binding { StringFormat = "FAX: {0}", Path = "FormattedFax" });
            faxLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "FormattedFax", Converter = (IValueConverter)Application.Current.Resources["NullVisibilityConverter"] });
            contactGrid.Children.Add(faxLabel);
            var distanceIcon = new Label
            {
                Text = FontAwesomeIcon.FAMapMarker,
                TextColor = (Color)Application.Current.Resources["GrayColor"],
                AutomationId = "ProviderDetails_Distance_Field",
                FontFamily = "FontAwesome",
            };
            Grid.SetRow(distanceIcon, 2);
            Grid.SetColumn(distanceIcon, 0);
            // Both distance controls show only when the facility has a Distance.
            distanceIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Distance", Converter = (IValueConverter)Application.Current.Resources["NullNumberVisibilityConverter"] });

            contactGrid.Children.Add(distanceIcon);
            var distanceLabel = new Label
            {
                Style = (Style)Application.Current.Resources["ValueRegularStyle"],
            };
            Grid.SetRow(distanceLabel, 2);
            Grid.SetColumn(distanceLabel, 1);
            // F2 rounds to two decimals before the unit, so a Distance of 3.456 shows as 3.46 mi.
            distanceLabel.SetBinding(Label.TextProperty, new Binding { StringFormat = "{0:F2} mi", Path = "Distance" });
            distanceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "Distance", Converter = (IValueConverter)Application.Current.Resources["NullNumberVisibilityConverter"] });
            contactGrid.Children.Add(distanceLabel);
            contactLayout.Children.Add(contactGrid);
            backgroundGrid.Children.Add(contactLayout);
            templateGrid.Children.Add(backgroundGrid);
            // The outer grid becomes the cell's view only after the whole tree is assembled, and
            // the finished cell is returned to the list for binding.
            templateViewCell.View = templateGrid;
            return templateViewCell;
        }
    }
}
