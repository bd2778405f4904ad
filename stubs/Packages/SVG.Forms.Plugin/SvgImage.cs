// Stand-in for SVG.Forms.Plugin (not served here): a plain view that names the embedded SVG it shows.
using System.Reflection;
using Xamarin.Forms;

namespace SVG.Forms.Plugin.Abstractions
{
    public class SvgImage : View
    {
        public string SvgPath { get; set; }
        public Assembly SvgAssembly { get; set; }
    }
}
