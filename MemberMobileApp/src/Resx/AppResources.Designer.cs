using System.Globalization;

namespace MemberMobileApp.Resx
{
    /// <summary>
    /// The app's translated strings (AppResources.resx, read through TranslateExtension); Culture
    /// is the language they are read in.
    /// </summary>
    public class AppResources
    {
        public static CultureInfo Culture { get; set; }
    }
}
