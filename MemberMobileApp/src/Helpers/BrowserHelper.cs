/*
 * Opens a URL in the in-app browser through the Plugin.Share CrossShare service. The Chrome
 * toolbar and the Safari bar both take one opaque colour parsed from a hex string. The
 * one-argument overload forwards to the two-argument one with false.
 */
using System;
using System.Threading.Tasks;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace MemberMobileApp.Helpers
{
    public class BrowserHelper
    {
        public static async Task Open(string url)
        {
            await Open(url, false);
        }

        public static async Task Open(string url, bool displayLeavingMessage)
        {
            // Convert our background color to ShareColor
            int red = Convert.ToInt32("0xffffff".Substring(2, 2), 16);
            // Each Substring skips the "0x" prefix and takes one two-digit pair: (2,2) is red,
            // (4,2) green and (6,2) blue. Each pair is parsed in base 16, so "ff" gives 255.
            int green = Convert.ToInt32("0xffffff".Substring(4, 2), 16);
            int blue = Convert.ToInt32("0xffffff".Substring(6, 2), 16);
            // A solid colour: alpha is opaque and each channel takes its parsed value.
            ShareColor backColor = new ShareColor() { A = 255, R = red, G = green, B = blue };

            // Present the browser
            BrowserOptions options = new BrowserOptions()
            {
                ChromeShowTitle = false,
                ChromeToolbarColor = backColor,
                SafariBarTintColor = backColor,
                UseSafariReaderMode = false,
                UseSafariWebViewController = true,
            };
            // The returned task completes when the plugin's OpenBrowser task completes.
            await CrossShare.Current.OpenBrowser(url, options);
        }
    }
}
