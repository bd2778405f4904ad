/*
 * A Label whose text is shown in the FontAwesome icon font, with constants for the glyphs the app
 * uses.
 */
using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// A label drawn in the FontAwesome (4.7) icon font; the constants are the glyphs the app uses.
    /// </summary>
    public class FontAwesomeIcon : Label
    {
        /// <summary>
        /// These strings only appear as icons while FontFamily names the icon font; in any other
        /// font they show as unknown characters.
        /// </summary>
        public const string FAArrowCircleRight = "\uf0a9";
        public const string FACalendar = "\uf073";
        public const string FAFax = "\uf1ac";
        public const string FAHandOLeft = "\uf0a5";
        public const string FAHome = "\uf015";
        public const string FAIdBadge = "\uf2c1";
        public const string FAInfoCircle = "\uf05a";
        public const string FALanguage = "\uf1ab";
        public const string FAMapMarker = "\uf041";
        public const string FAPdf = "\uf1c1";
        public const string FAPhone = "\uf095";
        public const string FAPowerOff = "\uf011";
        public const string FAPrint = "\uf02f";
        public const string FAShareAlt = "\uf1e0";
        public const string FAShield = "\uf132";
        public const string FASliders = "\uf1de";
        public const string FASortAmountAsc = "\uf160";
        public const string FAStethoscope = "\uf0f1";
        public const string FAUser = "\uf007";
        public const string FAUsers = "\uf0c0";
        public const string FAWifi = "\uf1eb";

        public FontAwesomeIcon()
        {
            // Setting FontFamily in the constructor makes it the default, and a Style or XAML
            // attribute applied later can still override it.
            FontFamily = "FontAwesome";
        }
    }
}
