using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MemberMobileApp.Helpers
{
    /// <summary>
    /// SecurityHelper helps us in checking and verifying if the curret mobile device is rooted
    /// or not. 
    /// </summary>
    public static class SecurityHelper
    {
        /// <summary>
        /// It check if the device is rooted or not. If the device is rooted then it will ask
        /// the user if he really want to continue because of the risk. If the user dint wish
        /// to continue then it would close this application.
        /// </summary>
        /// <returns></returns>
        public static async Task CheckForSecurityRisks()
        {
            // check if the device is root or not.
            if ((!Settings.UserAcceptsRootRisks) && (Settings.IsDeviceRooted))
            {
                // if the device is rooted then first show the alert and ask if 
                // the user really wants to continue. If the answer is no then 
                // close the application.
                Settings.UserAcceptsRootRisks = await Application.Current.MainPage.DisplayAlert(
                    "Warning!", "We detect that you are using a rooted device.\n\nWhile it’s your choice to do this, we just want to make you aware that it does create some significant security risks. If you choose to proceed you do so at your own risk and absolve Lakeside Care of any responsibility in the event that your protected health information (PHI) is compromised.\n\nDo you want to proceed?", "Yes", "No");

                // if the user has selected that he does not accept those risk
                // then close the application.
                if (!Settings.UserAcceptsRootRisks)
                {
                    // The answer is stored, so Yes is never asked again, while No leaves the flag
                    // false and the prompt returns on the next check. IsDeviceRooted is only read
                    // here; if nothing has set it, the default false skips the prompt. A phone app
                    // has no main window to close, so the process itself ends.
                    Process.GetCurrentProcess().Kill();
                }
            }
        }
    }
}
