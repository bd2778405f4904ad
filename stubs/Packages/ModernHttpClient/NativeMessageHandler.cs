// Stand-in for ModernHttpClient (not served here): its native handler hands on to .NET's HttpClientHandler.
using System.Net;
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeCookieHandler
    {
    }

    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, NativeCookieHandler cookieHandler = null)
        {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
        }
    }
}
