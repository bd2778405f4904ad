using System.Threading.Tasks;
using Xamarin.Forms;

namespace MemberMobileApp.Helpers
{
    public class ThreadHelper
    {
        public static async Task RunProcessInBackground(System.Action process)
        {
            await Task.Factory.StartNew(state =>
            {
                // Task.Run returns at once, so the awaited task completes when the action is
                // queued, not when it finishes.
                Task.Run(process);
            }, TaskCreationOptions.LongRunning);
        }
    }
}
