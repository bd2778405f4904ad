// Stands in for Xamarin.Forms.Platform.Android's Forms.Init, which can't run here: the IPlatformServices that
// Xamarin.Forms asks for the platform ("Android"), the main thread (the host's Dispatcher), timers, named font
// sizes and opening URIs (the dialer and the map app: printed as "Open: <uri>"), the device info, the animation
// ticker, and the ISystemResourcesProvider that Application wants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    sealed class HostPlatformServices : IPlatformServices
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly Dispatcher _dispatcher;
        readonly Action<string> _print;

        public HostPlatformServices(Dispatcher dispatcher, Action<string> print)
        {
            _dispatcher = dispatcher;
            _print = print;
        }

        /// <summary>Sets Device.PlatformServices, Device.Info and the idiom, and registers the system resources,
        /// as Forms.Init does on a phone. Xamarin.Forms.Xaml is loaded first, so that DependencyService finds its
        /// IValueConverterProvider (OnPlatform&lt;View&gt; casts need it).</summary>
        public static void Init(Dispatcher dispatcher, Action<string> print)
        {
            _ = typeof(Xamarin.Forms.Xaml.Extensions).Assembly;
            Device.PlatformServices = new HostPlatformServices(dispatcher, print);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new HostSystemResources());
        }

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _dispatcher.Post(_ => action(), null);

        public Ticker CreateTicker() => new HostTicker(_dispatcher);

        public Assembly[] GetAssemblies()
        {
            var required = new[]
            {
                typeof(MemberMobileApp.App).Assembly,
                typeof(Application).Assembly,
                typeof(Xamarin.Forms.Xaml.Extensions).Assembly,
            };
            return required.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)).Distinct().ToArray();
        }

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input ?? ""))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await s_http.GetAsync(uri, cancellationToken);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("The phone stand-in has no isolated storage.");

        public void OpenUriAction(Uri uri) => _print("Open: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => _dispatcher.StartTimer(interval, callback);

        public void QuitApplication() => _print("The app asked to quit.");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(0, 0));
    }

    /// <summary>A phone-sized screen (360 x 640 at scale 2).</summary>
    sealed class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(720, 1280);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 2;
    }

    /// <summary>The animation ticker: signals every 16 ms on the main thread while enabled.</summary>
    sealed class HostTicker : Ticker
    {
        readonly Dispatcher _dispatcher;
        Timer _timer;

        public HostTicker(Dispatcher dispatcher) => _dispatcher = dispatcher;

        protected override void EnableTimer()
        {
            _timer?.Dispose();
            _timer = new Timer(_ => _dispatcher.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>The platform's own resources: none.</summary>
    sealed class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
