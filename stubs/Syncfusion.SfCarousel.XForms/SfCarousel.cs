// Stand-in for Syncfusion's SfCarousel (Syncfusion.SfCarousel.XForms), which is licensed and not served here:
// a plain ContentView that shows the ItemContent of the item at SelectedIndex; a tap stands in for the swipe to the
// next item.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfCarousel.XForms
{
    public class SfCarouselItem : BindableObject
    {
        public View ItemContent { get; set; }
    }

    public class SfCarousel : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfCarousel), null, propertyChanged: OnChanged);
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfCarousel), 0, BindingMode.TwoWay, propertyChanged: OnChanged);
        /// <summary>
        /// ItemHeight and ItemWidth are only stored here; Syncfusion's carousel sizes each item by
        /// them.
        /// </summary>
        public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(nameof(ItemHeight), typeof(int), typeof(SfCarousel), 0);
        public static readonly BindableProperty ItemWidthProperty = BindableProperty.Create(nameof(ItemWidth), typeof(int), typeof(SfCarousel), 0);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public int ItemHeight { get => (int)GetValue(ItemHeightProperty); set => SetValue(ItemHeightProperty, value); }
        public int ItemWidth { get => (int)GetValue(ItemWidthProperty); set => SetValue(ItemWidthProperty, value); }

        public SfCarousel() => GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() =>
            SelectedIndex = (SelectedIndex + 1) % System.Math.Max(1, ItemsSource?.Cast<object>().Count() ?? 0)) });

        static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (SfCarousel)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= carousel.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += carousel.OnCollectionChanged;
            carousel.Show();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Show();

        void Show()
        {
            var carousel = this;
            // Items that are not SfCarouselItem make this cast throw; Syncfusion's carousel can
            // also show plain data items through an ItemTemplate.
            var items = carousel.ItemsSource?.Cast<SfCarouselItem>().ToList();
            carousel.Content = items != null && carousel.SelectedIndex >= 0 && carousel.SelectedIndex < items.Count
                ? items[carousel.SelectedIndex].ItemContent : null;
        }
    }
}
