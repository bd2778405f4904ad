/*
 * Publishes a request to make the status bar translucent or not through Xamarin.Forms
 * MessagingCenter, from one shared instance.
 */
using Xamarin.Forms;

namespace MemberMobileApp.Helpers
{
    public class StatusBarHelper
    {
        public static StatusBarHelper Instance { get; } = new StatusBarHelper();
        public const string TranslucentStatusChangeMessage = "TranslucentStatusChange";

        protected StatusBarHelper()
        {
        }

        /// <summary>
        /// Only subscribers for sender StatusBarHelper, this message name and a bool argument
        /// receive it.
        /// </summary>
        public void MakeTranslucentStatusBar(bool translucent)
        {
            MessagingCenter.Send(this, TranslucentStatusChangeMessage, translucent);
        }
    }
}
