// Stand-in for Plugin.Share (not served here): opening a page in the phone's browser. The browser belongs to the
// host, which sets Browser; without one the address is only written out.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareColor
    {
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }

    public class BrowserOptions
    {
        public bool ChromeShowTitle { get; set; }
        public ShareColor ChromeToolbarColor { get; set; }
        public ShareColor SafariBarTintColor { get; set; }
        public bool UseSafariReaderMode { get; set; }
        public bool UseSafariWebViewController { get; set; }
    }
}

namespace Plugin.Share
{
    public class Share
    {
        /// <summary>The phone's browser: takes the address and says whether it opened it.</summary>
        public Func<string, Task<bool>> Browser { get; set; }

        public Task<bool> OpenBrowser(string url, BrowserOptions options = null)
        {
            if (Browser != null)
                return Browser(url);
            Console.WriteLine("Browser: " + url);
            return Task.FromResult(true);
        }
    }

    public static class CrossShare
    {
        public static Share Current { get; } = new Share();
    }
}
