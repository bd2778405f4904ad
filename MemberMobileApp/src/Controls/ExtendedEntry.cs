using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// The Entry the Android login page uses; its platform renderer draws it without the underline.
    /// </summary>
    public class ExtendedEntry : Entry
    {
    }
}
