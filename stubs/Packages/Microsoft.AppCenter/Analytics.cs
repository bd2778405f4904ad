// Stand-in for Microsoft.AppCenter.Analytics (an analytics service, not served here): events are only written
// to the debug output.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Debug.WriteLine("Analytics: " + name + " " + string.Join(", ", properties?.Select(p => p.Key + "=" + p.Value) ?? Enumerable.Empty<string>()));
        }
    }
}
