/*
 * Builds the footer cell for the referral results list in code: one 60-unit grid row holds a busy
 * indicator and a loaded-count line on top of each other. IsMoreResults bindings decide which of
 * the two shows, and ShowInitLoad hides the whole grid. Converters, colors and styles are looked
 * up first in page resources, then in application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfBusyIndicator.XForms;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels;
using MemberMobileApp.Controls;

namespace MemberMobileApp.Views.Referrals
{
    public partial class ReferralHeaderView : ContentPage
    {
        private Picker SortPicker;

        private ViewCell CreateResultsFooterCell()
        {
            var grid = new Grid();
            // The inverse converter keeps the footer hidden while ShowInitLoad is true, so it
            // appears only once that flag is false.
            grid.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("ShowInitLoad", converter: (IValueConverter)FindStaticResource("InverseBoolConverter")));
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            var loadingLayout = new StackLayout
            {
                Margin = new Thickness(10),
                HeightRequest = 20,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(loadingLayout, 0);

            var busyIndicator = new SfBusyIndicator
            {
                AnimationType = AnimationTypes.Box,
                TextColor = (Color)FindStaticResource("HometownSecondaryRed"),
                Style = (Style)FindStaticResource("LoadingIndicator"),
                Duration = 2f
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsMoreResults"));
            loadingLayout.Children.Add(busyIndicator);
            grid.Children.Add(loadingLayout);

            var resultsLayout = new StackLayout
            {
                Margin = new Thickness(10),
                HeightRequest = 20,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };
            // Both layouts share row 0 and overlap. The opposite IsMoreResults bindings on the
            // indicator and on this layout mean that only one of them shows at a time.
            Grid.SetRow(resultsLayout, 0);
            resultsLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsMoreResults", converter: (IValueConverter)FindStaticResource("InverseBoolConverter")));

            var countLabel = new Label();
            countLabel.SetBinding(Label.TextProperty, new Binding("ReferralHeaderResult.Count"));
            countLabel.Style = (Style)FindStaticResource("LabelRegularStyle");
            resultsLayout.Children.Add(countLabel);

            // With the bound count label beside it, a result count of 12 renders as "12 record(s)
            // loaded."
            resultsLayout.Children.Add(new Label { Text = "record(s) loaded." });
            grid.Children.Add(resultsLayout);

            return new ViewCell { View = grid };
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page-level key overrides an application key
            // with the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A missing key throws here, while the footer cell is being built, instead of
            // returning null to the casts in the callers.
            throw new ArgumentException($"Static resource '{key}' not found.", nameof(key));
        }
    }
}
