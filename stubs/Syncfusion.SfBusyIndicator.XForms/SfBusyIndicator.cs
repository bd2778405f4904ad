// Stand-in for Syncfusion's SfBusyIndicator (Syncfusion.SfBusyIndicator.XForms), which is licensed and not
// served here: a plain view that carries the properties the pages set; the host shows it as "loading" while
// it is visible.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationTypes
    {
        Ball = 0,
        Battery = 1,
        DoubleCircle = 2,
        ECG = 3,
        Globe = 4,
        HorizontalPulsingBox = 5,
        MovieTimer = 6,
        Print = 7,
        Rectangle = 8,
        RollingBall = 9,
        SingleCircle = 10,
        SlicedCircle = 11,
        ZoomingTarget = 12,
        Gear = 13,
        Box = 14,
        CircularGooey = 15
    }

    public class SfBusyIndicator : View
    {
        /// <summary>
        /// This stub draws nothing, so these values are only stored; Syncfusion's indicator plays
        /// the chosen animation in a box of the given size.
        /// </summary>
        public static readonly BindableProperty AnimationTypeProperty = BindableProperty.Create(nameof(AnimationType), typeof(AnimationTypes), typeof(SfBusyIndicator), AnimationTypes.Ball);
        public static readonly BindableProperty DurationProperty = BindableProperty.Create(nameof(Duration), typeof(float), typeof(SfBusyIndicator), 1f);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfBusyIndicator), Color.Default);
        public static readonly BindableProperty ViewBoxWidthProperty = BindableProperty.Create(nameof(ViewBoxWidth), typeof(int), typeof(SfBusyIndicator), 0);
        public static readonly BindableProperty ViewBoxHeightProperty = BindableProperty.Create(nameof(ViewBoxHeight), typeof(int), typeof(SfBusyIndicator), 0);

        public AnimationTypes AnimationType { get => (AnimationTypes)GetValue(AnimationTypeProperty); set => SetValue(AnimationTypeProperty, value); }
        public float Duration { get => (float)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public int ViewBoxWidth { get => (int)GetValue(ViewBoxWidthProperty); set => SetValue(ViewBoxWidthProperty, value); }
        public int ViewBoxHeight { get => (int)GetValue(ViewBoxHeightProperty); set => SetValue(ViewBoxHeightProperty, value); }
    }
}
