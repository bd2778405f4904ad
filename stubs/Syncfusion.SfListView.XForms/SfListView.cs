// Stand-in for Syncfusion's SfListView (Syncfusion.SfListView.XForms), which is licensed and not served here.
// A plain Xamarin.Forms layout: one child per item of ItemsSource, made from ItemTemplate with the item as its
// BindingContext, then the LoadMoreTemplate (or a "Load More" button) while LoadMoreOption is not None.
// A tap on an item raises ItemTapped with the item as ItemData; a tap on the footer runs LoadMoreCommand.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height, DynamicHeight }

    public enum LoadMoreOption { None, Manual, Auto, AutoOnScroll }

    public enum SelectionMode { None, Single, SingleDeselect, Multiple }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }

    public class SfListView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnLayoutChanged);
        public static readonly BindableProperty LoadMoreTemplateProperty = BindableProperty.Create(nameof(LoadMoreTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnLayoutChanged);
        public static readonly BindableProperty LoadMoreOptionProperty = BindableProperty.Create(nameof(LoadMoreOption), typeof(LoadMoreOption), typeof(SfListView), LoadMoreOption.None, propertyChanged: OnLayoutChanged);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(SfListView), null);
        /// <summary>
        /// AutoFitMode, SelectionMode and HeaderSize are only stored: this stub never selects an
        /// item, while Syncfusion's list marks tapped items as selected as SelectionMode allows.
        /// </summary>
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty HeaderSizeProperty = BindableProperty.Create(nameof(HeaderSize), typeof(double), typeof(SfListView), 0d);

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate LoadMoreTemplate { get => (DataTemplate)GetValue(LoadMoreTemplateProperty); set => SetValue(LoadMoreTemplateProperty, value); }
        public LoadMoreOption LoadMoreOption { get => (LoadMoreOption)GetValue(LoadMoreOptionProperty); set => SetValue(LoadMoreOptionProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public double HeaderSize { get => (double)GetValue(HeaderSizeProperty); set => SetValue(HeaderSizeProperty, value); }

        public SfListView()
        {
            Spacing = 0;
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (SfListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= list.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += list.OnCollectionChanged;
            list.Refresh();
        }

        static void OnLayoutChanged(BindableObject bindable, object oldValue, object newValue) => ((SfListView)bindable).Refresh();

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        /// <summary>Builds the item views and the footer again from ItemsSource.</summary>
        void Refresh()
        {
            Children.Clear();
            if (ItemsSource != null && ItemTemplate != null)
            {
                foreach (var item in ItemsSource)
                {
                    var view = CreateView(ItemTemplate, item);
                    view.BindingContext = item;
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, e) => ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
                    view.GestureRecognizers.Add(tap);
                    Children.Add(view);
                }
            }

            // Every option but None only adds a footer that runs LoadMoreCommand when tapped; in
            // Syncfusion's list, Auto and AutoOnScroll run the command by themselves when the end
            // of the list is reached.
            if (LoadMoreOption == LoadMoreOption.None)
                return;
            var footer = LoadMoreTemplate != null ? CreateView(LoadMoreTemplate, null) : new Button { Text = "Load More" };
            var loadMore = new TapGestureRecognizer();
            loadMore.Tapped += (s, e) => RunLoadMore();
            footer.GestureRecognizers.Add(loadMore);
            if (footer is Button button)
                button.Clicked += (s, e) => RunLoadMore();
            Children.Add(footer);
        }

        void RunLoadMore()
        {
            if (LoadMoreCommand?.CanExecute(null) == true)
                LoadMoreCommand.Execute(null);
        }

        View CreateView(DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);
            var content = template.CreateContent();
            return content is ViewCell cell ? cell.View : (View)content;
        }
    }
}
