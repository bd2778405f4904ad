/*
 * Builds in code the ViewCell for one referral row: a white stack that holds a two-column grid,
 * with bound detail labels on the left and an arrow image on the right, followed by a colored
 * BoxView that acts as a separator. Every label's text is bound by property path, so the cell
 * shows whatever object becomes its binding context. Styles, colors and sizes come from
 * FindResource, which checks the page's resources before the application's. CreateReferralCell
 * calls CreateValueLabel once for each value line.
 */
using MemberMobileApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Views.Referrals
{
    public partial class ReferralHeaderView : ContentPage
    {
        private ViewCell CreateReferralCell()
        {
            // This one converter is shared by every value label except the referral number.
            var converter = FindResource<IValueConverter>("StringArrayToStringConverter");

            var root = new StackLayout
            {
                Spacing = 2d,
                BackgroundColor = FindResource<Color>("WhiteColor")
            };
            Grid.SetRow(root, 0);

            var grid = new Grid { Margin = new Thickness(10d) };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The star column lets the details take the remaining width after the auto-sized arrow
            // column has taken what it needs.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var details = new StackLayout { Margin = new Thickness(10d) };
            Grid.SetColumn(details, 0);

            var statusLabel = new Label();
            statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
            statusLabel.Style = FindResource<Style>("LabelBoldStyle");
            statusLabel.TextColor = FindResource<Color>("BlueButtonColor");
            statusLabel.FontSize = FindResource<double>("MidLargeSize");
            details.Children.Add(statusLabel);

            var memberRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            // Each value sits in its own horizontal row, so a line such as the dates row can hold
            // two labels side by side.
            memberRow.Children.Add(CreateValueLabel("MemberName", "For: {0:N}", converter));
            details.Children.Add(memberRow);

            var providerRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            providerRow.Children.Add(CreateValueLabel("ReferredToProvider", "To: {0:N}", converter));
            details.Children.Add(providerRow);

            var serviceRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            serviceRow.Children.Add(CreateValueLabel("TypeofService", "Type: {0:N}", converter));
            details.Children.Add(serviceRow);

            var datesRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            datesRow.Children.Add(CreateValueLabel("StartDate", "Dates: {0:MM/dd/yyyy}", converter));
            datesRow.Children.Add(CreateValueLabel("EndDate", "To: {0:MM/dd/yyyy}", converter));
            details.Children.Add(datesRow);

            var numberRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 15d, 0d, 0d)
            };
            // A null converter sends the raw ReferralNumber straight to the format string.
            numberRow.Children.Add(CreateValueLabel("ReferralNumber", "Referral # {0:N}", null));
            details.Children.Add(numberRow);

            grid.Children.Add(details);

            var arrowLayout = new StackLayout { Margin = new Thickness(10d) };
            Grid.SetRow(arrowLayout, 0);
            Grid.SetColumn(arrowLayout, 1);

            var arrowImage = new Image
            {
                Source = (ImageSource)new ImageResourceExtension
                {
                    // The image comes from an embedded resource id. ProvideValue is called
                    // directly, outside XAML, with no service provider.
                    Source = "MemberMobileApp.images.right_angle_arrow.png"
                }.ProvideValue(null),
                Margin = new Thickness(0d, 10d, 0d, 0d),
                HeightRequest = 30d,
                WidthRequest = 30d,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            arrowLayout.Children.Add(arrowImage);

            grid.Children.Add(arrowLayout);
            root.Children.Add(grid);

            var separatorLayout = new StackLayout();
            Grid.SetColumnSpan(separatorLayout, 2);
            separatorLayout.Children.Add(new BoxView
            {
                HeightRequest = 5d,
                Color = FindResource<Color>("ThemeListViewBackgroundColor")
            });
            root.Children.Add(separatorLayout);

            // Each call builds a fresh tree of views, so no view is shared between cells.
            return new ViewCell { View = root };
        }

        private Label CreateValueLabel(string path, string stringFormat, IValueConverter converter)
        {
            var label = new Label();
            // The converter, when given, runs on the bound value before stringFormat is applied to
            // the result.
            label.SetBinding(Label.TextProperty, new Binding(path, converter: converter, stringFormat: stringFormat));
            label.Style = FindResource<Style>("ValueRegularStyle");
            return label;
        }

        private T FindResource<T>(string key)
        {
            // Page-level resources take precedence. TryGetValue lets a key that is missing here
            // fall through without throwing.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            // If the key is missing from the application resources as well, the indexer throws. A
            // value of the wrong type makes the cast throw.
            return (T)Application.Current.Resources[key];
        }
    }
}
