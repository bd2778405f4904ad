// Stand-in for FreshEssentials' SegmentedButtonGroup (not served here): a row of plain Buttons, one per
// SegmentedButton; a click makes that button's index the SelectedIndex.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace FreshEssentials
{
    public class SegmentedButton
    {
        public string Title { get; set; }
    }

    public class SegmentedButtonGroup : StackLayout
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SegmentedButtonGroup), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SegmentedButtonGroup)b).Build());
        public static readonly BindableProperty OnColorProperty = BindableProperty.Create(nameof(OnColor), typeof(Color), typeof(SegmentedButtonGroup), Color.Default);
        public static readonly BindableProperty OffColorProperty = BindableProperty.Create(nameof(OffColor), typeof(Color), typeof(SegmentedButtonGroup), Color.Default);

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public Color OnColor { get => (Color)GetValue(OnColorProperty); set => SetValue(OnColorProperty, value); }
        public Color OffColor { get => (Color)GetValue(OffColorProperty); set => SetValue(OffColorProperty, value); }
        /// <summary>
        /// CornerRadius and LabelStyle are stored but never applied to the buttons, unlike
        /// FreshEssentials, which styles the segments with them.
        /// </summary>
        public int CornerRadius { get; set; }
        public Style LabelStyle { get; set; }
        public ObservableCollection<SegmentedButton> SegmentedButtons { get; } = new ObservableCollection<SegmentedButton>();

        public SegmentedButtonGroup()
        {
            Orientation = StackOrientation.Horizontal;
            SegmentedButtons.CollectionChanged += (s, e) => Build();
        }

        void Build()
        {
            Children.Clear();
            for (var i = 0; i < SegmentedButtons.Count; i++)
            {
                var index = i;
                var button = new Button
                {
                    Text = SegmentedButtons[i].Title,
                    BackgroundColor = i == SelectedIndex ? OnColor : OffColor
                };
                button.Clicked += (s, e) => SelectedIndex = index;
                Children.Add(button);
            }
        }
    }
}
