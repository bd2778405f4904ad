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
                // The action runs on this background task, so the awaited task completes when it
                // returns, and an exception it throws reaches the caller.
                process();
            }, TaskCreationOptions.LongRunning);
        }
    }
}
