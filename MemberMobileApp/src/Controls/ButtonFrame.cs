using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// The frame around a page's main buttons. Its look comes from the Style the page gives it.
    /// </summary>
    public class ButtonFrame : Frame
    {
    }
}
