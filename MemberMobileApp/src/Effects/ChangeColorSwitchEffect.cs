/*
 * Attached colour properties for a Switch that bring in a platform effect to draw them. Setting
 * any of the three colours on a Switch runs OnColorChanged, which adds a single instance of this
 * RoutingEffect. The platform effect registered under the id in the constructor then reads the
 * colours through the getters. On a view that is not a Switch the values are stored but nothing is
 * added.
 */
using System.Linq;
using Xamarin.Forms;

namespace MemberMobileApp.Effects
{
    /// <summary>
    /// Colours of a Switch's track (on and off) and thumb. Setting one adds the effect, which the
    /// platform project implements under the id MemberMobileApp.ChangeColorSwitchEffect.
    /// </summary>
    public class ChangeColorSwitchEffect : RoutingEffect
    {
        /// <summary>
        /// Color.Default means the colour has not been set, and the platform look is left alone.
        /// </summary>
        public static readonly BindableProperty TrueColorProperty =
            BindableProperty.CreateAttached("TrueColor", typeof(Color), typeof(ChangeColorSwitchEffect), Color.Default, propertyChanged: OnColorChanged);

        public static readonly BindableProperty FalseColorProperty =
            BindableProperty.CreateAttached("FalseColor", typeof(Color), typeof(ChangeColorSwitchEffect), Color.Default, propertyChanged: OnColorChanged);

        public static readonly BindableProperty ThumbColorProperty =
            BindableProperty.CreateAttached("ThumbColor", typeof(Color), typeof(ChangeColorSwitchEffect), Color.Default, propertyChanged: OnColorChanged);

        /// <summary>
        /// The id must match the name the platform project registers its effect under, or the
        /// effect resolves to nothing.
        /// </summary>
        public ChangeColorSwitchEffect() : base("MemberMobileApp.ChangeColorSwitchEffect")
        {
        }

        public static Color GetTrueColor(BindableObject view) => (Color)view.GetValue(TrueColorProperty);
        public static void SetTrueColor(BindableObject view, Color value) => view.SetValue(TrueColorProperty, value);
        public static Color GetFalseColor(BindableObject view) => (Color)view.GetValue(FalseColorProperty);
        public static void SetFalseColor(BindableObject view, Color value) => view.SetValue(FalseColorProperty, value);
        public static Color GetThumbColor(BindableObject view) => (Color)view.GetValue(ThumbColorProperty);
        public static void SetThumbColor(BindableObject view, Color value) => view.SetValue(ThumbColorProperty, value);

        /// <summary>
        /// Runs whenever any of the three colours changes, including when it is set back to
        /// Color.Default, and the effect stays attached in that case.
        /// </summary>
        static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The check keeps setting all three colours from adding three effects: the first
            // change adds it, and the other two find it already there.
            if (bindable is Switch view && !view.Effects.OfType<ChangeColorSwitchEffect>().Any())
                view.Effects.Add(new ChangeColorSwitchEffect());
        }
    }
}
