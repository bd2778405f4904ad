using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// The coloured bar under the navigation bar that marks which part of the app a page belongs to. Its look comes from the Style the page gives it.
    /// </summary>
    public class NavigationFrame : Frame
    {
    }
}
