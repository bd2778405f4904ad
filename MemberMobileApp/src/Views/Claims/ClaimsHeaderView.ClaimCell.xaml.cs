/*
 * Builds in code the list cell that summarizes one claim: service date, member, provider, status,
 * claim number with a bookmark image, and the patient's cost with an arrow, above a separator
 * strip. Each varying text and image comes from a binding against the cell's binding context, so
 * one layout serves every item. Styles, colors, sizes and the converter are fetched by key through
 * FindResource, which checks the page's resources before the application's and throws when neither
 * has the key, so every key used here must exist when the cell is created.
 */
using MemberMobileApp.Helpers;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MemberMobileApp.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsHeaderView : ContentPage
    {
        /// <summary>
        /// Returns a new cell on each call: a white stack holding a two-column grid, with details
        /// on the left and cost plus arrow on the right, followed by a separator strip.
        /// </summary>
        private ViewCell CreateClaimHeaderCell()
        {
            var cell = new ViewCell();

            var root = new StackLayout
            {
                Spacing = 2d,
                BackgroundColor = (Color)FindResource("WhiteColor")
            };
            Grid.SetRow(root, 0);

            var grid = new Grid
            {
                Margin = new Thickness(10d)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Column 0 takes whatever width remains while column 1 sizes to the cost stack, so the
            // details column shrinks to leave room for the cost.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var details = new StackLayout
            {
                Margin = new Thickness(10d)
            };
            Grid.SetColumn(details, 0);

            var serviceDateLabel = new Label
            {
                Style = (Style)FindResource("LabelBoldStyle"),
                TextColor = (Color)FindResource("BlueButtonColor"),
                FontSize = (double)FindResource("MidLargeSize")
            };
            // The converter runs before the string format is applied, so the format receives the
            // converter's output rather than the raw bound value.
            serviceDateLabel.SetBinding(Label.TextProperty, new Binding("DateOfService",
                converter: (IValueConverter)FindResource("StringArrayToStringConverter"),
                stringFormat: "Service on {0:MM/dd/yyyy}"));
            details.Children.Add(serviceDateLabel);

            var memberNameLabel = new Label
            {
                Style = (Style)FindResource("ValueRegularStyle")
            };
            memberNameLabel.SetBinding(Label.TextProperty, new Binding("MemberName",
                converter: (IValueConverter)FindResource("StringArrayToStringConverter"),
                stringFormat: "For: {0:N}"));
            details.Children.Add(memberNameLabel);

            var providerNameLabel = new Label
            {
                Style = (Style)FindResource("ValueRegularStyle")
            };
            providerNameLabel.SetBinding(Label.TextProperty, new Binding("ProviderName",
                converter: (IValueConverter)FindResource("StringArrayToStringConverter"),
                stringFormat: "Service from {0:N}"));
            details.Children.Add(providerNameLabel);

            var claimStatusLabel = new Label
            {
                Style = (Style)FindResource("ValueRegularStyle")
            };
            // This label has no converter, so the bound ClaimStatus value goes straight into the
            // format.
            claimStatusLabel.SetBinding(Label.TextProperty, new Binding("ClaimStatus",
                stringFormat: "Status: {0:N}"));
            details.Children.Add(claimStatusLabel);

            var claimNumberRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 15d, 0d, 0d)
            };

            var bookmarkImage = new Image
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 25d,
                WidthRequest = 25d
            };
            // The image source is bound per item.
            bookmarkImage.SetBinding(Image.SourceProperty, new Binding("AddBookmarkImage"));
            claimNumberRow.Children.Add(bookmarkImage);

            var claimNumberStack = new StackLayout
            {
                Spacing = 0d
            };

            // A fixed caption above the bound claim number.
            var claimNumberCaption = new Label
            {
                Text = "Claim #",
                Style = (Style)FindResource("ValueRegularStyle"),
                FontSize = 12d,
                TextColor = (Color)FindResource("DarkGrayColor")
            };
            claimNumberStack.Children.Add(claimNumberCaption);

            var claimNumberLabel = new Label
            {
                Style = (Style)FindResource("ValueRegularStyle"),
                FontSize = 12d
            };
            // With no string format, the text is the converter's result as it stands.
            claimNumberLabel.SetBinding(Label.TextProperty, new Binding("ClaimNumber",
                converter: (IValueConverter)FindResource("StringArrayToStringConverter")));
            claimNumberStack.Children.Add(claimNumberLabel);

            claimNumberRow.Children.Add(claimNumberStack);
            details.Children.Add(claimNumberRow);
            grid.Children.Add(details);

            var costStack = new StackLayout
            {
                Margin = new Thickness(10d)
            };
            Grid.SetRow(costStack, 0);
            Grid.SetColumn(costStack, 1);

            var costLabel = new Label
            {
                Style = (Style)FindResource("ValueRegularStyle")
            };
            // The two sections of the custom format split on sign when the value reaching it is a
            // number: 1234.5 shows as "Your Cost $1,234.50" and -1234.5 as "Your Cost
            // ($1,234.50)".
            costLabel.SetBinding(Label.TextProperty, new Binding("TotalPatientResponsibility",
                converter: (IValueConverter)FindResource("StringArrayToStringConverter"),
                stringFormat: "Your Cost {0:$#,##0.00;($#,##0.00)}"));
            // Visibility is bound separately from the text, so the cost label can be hidden for
            // some items while the arrow stays.
            costLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPayAmountDue"));
            costStack.Children.Add(costLabel);

            // A fixed embedded image, the same for every item, taken from the markup extension's
            // value.
            var arrowImage = new Image
            {
                Source = (ImageSource)new ImageResourceExtension { Source = "MemberMobileApp.images.right_angle_arrow.png" }.ProvideValue(null),
                Margin = new Thickness(0d, 10d, 0d, 0d),
                HeightRequest = 30d,
                WidthRequest = 30d,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            costStack.Children.Add(arrowImage);

            grid.Children.Add(costStack);
            root.Children.Add(grid);

            var separatorStack = new StackLayout();
            Grid.SetColumnSpan(separatorStack, 2);

            // The 5-unit strip in the list background color forms the visible gap between
            // consecutive cells.
            var separator = new BoxView
            {
                HeightRequest = 5d,
                Color = (Color)FindResource("ThemeListViewBackgroundColor")
            };
            separatorStack.Children.Add(separator);
            root.Children.Add(separatorStack);

            cell.View = root;
            return cell;
        }

        /// <summary>
        /// Looks in the page's own Resources first, so a page key overrides an application key of
        /// the same name. For example, a "WhiteColor" defined only at application level fails the
        /// first TryGetValue and is returned by the second.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Callers cast the result to types such as Color or double, so a null return would
            // still fail on unboxing; throwing here reports which key is missing.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
