using Xamarin.Forms;

namespace MemberMobileApp.Controls
{
    /// <summary>
    /// The frame around an input field or picker. Its look comes from the Style the page gives it.
    /// </summary>
    public class InputFrame : Frame
    {
    }
}
