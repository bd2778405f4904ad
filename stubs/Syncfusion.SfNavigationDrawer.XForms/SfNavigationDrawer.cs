// Stand-in for Syncfusion's SfNavigationDrawer (Syncfusion.SfNavigationDrawer.XForms), which is licensed and not
// served here: a plain ContentView that shows DrawerContentView while IsOpen and ContentView otherwise. Both stay
// in its layout, so the one not shown keeps the drawer's binding context.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public enum Position { Left, Right, Top, Bottom }

    public class SfNavigationDrawer : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay, propertyChanged: OnChanged);
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null, propertyChanged: OnChanged);
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(SfNavigationDrawer), null, propertyChanged: OnChanged);

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public View DrawerContentView { get => (View)GetValue(DrawerContentViewProperty); set => SetValue(DrawerContentViewProperty, value); }
        /// <summary>
        /// These five properties change nothing in this stub; Syncfusion's drawer takes its size
        /// from them and slides in from the Position edge.
        /// </summary>
        public double DrawerHeaderHeight { get; set; }
        public double DrawerFooterHeight { get; set; }
        public double DrawerHeight { get; set; }
        public double DrawerWidth { get; set; }
        public Position Position { get; set; }

        readonly ContentView _content = new ContentView();
        readonly ContentView _drawer = new ContentView { IsVisible = false };

        public SfNavigationDrawer()
        {
            Content = new Grid { Children = { _content, _drawer } };
        }

        static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var drawer = (SfNavigationDrawer)bindable;
            drawer._content.Content = drawer.ContentView;
            drawer._drawer.Content = drawer.DrawerContentView;
            drawer._content.IsVisible = !drawer.IsOpen;
            drawer._drawer.IsVisible = drawer.IsOpen;
        }
    }
}
