/*
 * Markup extension for XAML that looks up its Text as a key in the AppResources resources and
 * returns the localized string, falling back to the key itself.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MemberMobileApp.Helpers
{
    /// <summary>
    /// Source http://forums.xamarin.com/discussion/25304/localizing-strings-in-forms-xaml
    /// which indicates it is derived from https://blog.xamarin.com/getting-localized-in-xamarin-forms-with-net-resx/
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Stays null on platforms other than iOS and Android, and ResourceManager then uses the
        /// current UI culture.
        /// </summary>
        readonly CultureInfo ci;
        const string ResourceId = "MemberMobileApp.Resx.AppResources";

        /// <summary>
        /// Lazy builds one ResourceManager on the first lookup and shares it across all instances.
        /// </summary>
        static readonly Lazy<ResourceManager> ResMgr = new Lazy<ResourceManager>(
            () => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));
        public string Text { get; set; }

        public TranslateExtension()
        {
            if (Device.RuntimePlatform == Device.iOS ||
                Device.RuntimePlatform == Device.Android)
            {
                // Fails if the platform project provides no ILocalize, since Get then returns
                // null.
                ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
            }
        }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            var translation = ResMgr.Value.GetString(Text, ci);
            if (translation == null)
            {
                translation = Text; // HACK: returns the key, which GETS DISPLAYED TO THE USER
            }
            return translation;
        }
    }
}
