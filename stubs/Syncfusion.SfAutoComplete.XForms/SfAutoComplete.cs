// Stand-in for Syncfusion's SfAutoComplete (Syncfusion.SfAutoComplete.XForms), which is licensed and not served
// here: an Entry that raises ValueChanged when its text changes and offers, as Suggestions, the items of
// DataSource whose DisplayMemberPath text starts with (or contains) the typed text. Choosing a suggestion puts
// its text into the box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Syncfusion.SfAutoComplete.XForms
{
    public enum SuggestionMode { StartsWith, StartsWithCaseSensitive, Contains, ContainsWithCaseSensitive }

    public enum SuggestionBoxPlacement { Top, Bottom }

    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    /// <summary>
    /// Syncfusion's control opens a drop-down of suggestions as the user types; this stub opens
    /// none, so the list can only be read through Suggestions.
    /// </summary>
    public class SfAutoComplete : Entry
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfAutoComplete), null);
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfAutoComplete), null);
        public static readonly BindableProperty SuggestionModeProperty = BindableProperty.Create(nameof(SuggestionMode), typeof(SuggestionMode), typeof(SfAutoComplete), SuggestionMode.StartsWith);
        public static readonly BindableProperty SuggestionBoxPlacementProperty = BindableProperty.Create(nameof(SuggestionBoxPlacement), typeof(SuggestionBoxPlacement), typeof(SfAutoComplete), SuggestionBoxPlacement.Bottom);
        public static readonly BindableProperty MinimumPrefixCharactersProperty = BindableProperty.Create(nameof(MinimumPrefixCharacters), typeof(int), typeof(SfAutoComplete), 1);

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public SuggestionMode SuggestionMode { get => (SuggestionMode)GetValue(SuggestionModeProperty); set => SetValue(SuggestionModeProperty, value); }
        public SuggestionBoxPlacement SuggestionBoxPlacement { get => (SuggestionBoxPlacement)GetValue(SuggestionBoxPlacementProperty); set => SetValue(SuggestionBoxPlacementProperty, value); }
        public int MinimumPrefixCharacters { get => (int)GetValue(MinimumPrefixCharactersProperty); set => SetValue(MinimumPrefixCharactersProperty, value); }
        public string Watermark { get => Placeholder; set => Placeholder = value; }

        public SfAutoComplete()
        {
            TextChanged += (s, e) => ValueChanged?.Invoke(this, new ValueChangedEventArgs(e.NewTextValue));
        }

        /// <summary>The texts of the DataSource items that match the typed text, as the suggestion box lists them.</summary>
        public IList<string> Suggestions
        {
            get
            {
                var text = Text ?? "";
                if (DataSource == null || text.Length < MinimumPrefixCharacters)
                    return new List<string>();
                var comparison = SuggestionMode == SuggestionMode.StartsWith || SuggestionMode == SuggestionMode.Contains
                    ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                var startsWith = SuggestionMode == SuggestionMode.StartsWith || SuggestionMode == SuggestionMode.StartsWithCaseSensitive;
                return DataSource.Cast<object>().Select(DisplayText)
                    .Where(t => t != null && (startsWith ? t.StartsWith(text, comparison) : t.IndexOf(text, comparison) >= 0))
                    .Where(t => !string.Equals(t, text, comparison))
                    .Distinct().ToList();
            }
        }

        /// <summary>What a tap on a suggestion does: the box takes its text.</summary>
        public void ChooseSuggestion(string suggestion)
        {
            Text = suggestion;
        }

        string DisplayText(object item)
        {
            if (item == null || string.IsNullOrEmpty(DisplayMemberPath))
                return item?.ToString();
            return item.GetType().GetRuntimeProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }
    }
}
