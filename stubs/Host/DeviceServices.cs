// Stands in for the device services that the Android head (002, whose code is absent) would register with
// DependencyService or hand to the plugins: the locale (ILocalize, en-US), the app version, printing and sharing
// (both write the file into the host's output folder and say where it went), and the geolocator (a fixed
// position; addresses come from the server stand-in's geocoder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MemberMobileApp;
using MemberMobileApp.Services.AppVersion;
using MemberMobileApp.Services.Gps.Abstractions;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Share;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace PhoneStandIn
{
    /// <summary>The phone's language: en-US.</summary>
    sealed class HostLocalize : ILocalize
    {
        /// <summary>
        /// Always en-US, whatever the host machine's culture, whereas a phone reports the language
        /// its user has set.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo() => new CultureInfo("en-US");

        public void SetLocale(CultureInfo ci)
        {
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }

    /// <summary>The installed package's version name and code.</summary>
    sealed class HostAppVersion : IAppVersionService
    {
        public string GetVersion()
        {
            var version = typeof(App).Assembly.GetName().Version;
            return version == null ? "1.0.0" : $"{version.Major}.{version.Minor}.{Math.Max(0, version.Build)}";
        }

        /// <summary>
        /// The build is fixed at "1" in this stub and not read from an installed package, unlike
        /// the version name above.
        /// </summary>
        public string GetBuild() => "1";
    }

    /// <summary>Where printed and shared files go: a folder of the host's, and a line that says where.</summary>
    sealed class OutputFolder
    {
        readonly Action<string> _print;

        public OutputFolder(string path, Action<string> print)
        {
            Path = path;
            _print = print;
            Directory.CreateDirectory(path);
        }

        public string Path { get; }

        public string Write(Stream stream, string fileName)
        {
            var path = System.IO.Path.Combine(Path, SafeName(fileName));
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);
            using (var file = File.Create(path))
                stream.CopyTo(file);
            return path;
        }

        public void Say(string line) => _print(line);

        static string SafeName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                name = "file";
            var invalid = System.IO.Path.GetInvalidFileNameChars();
            return new string(name.Trim().Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }

    /// <summary>The print dialog: the file is "printed" into the output folder.</summary>
    sealed class HostPrintService : IPrintService
    {
        readonly OutputFolder _output;

        public HostPrintService(OutputFolder output) => _output = output;

        public void Print(Stream inputStream, string fileName)
        {
            _output.Say("Print: " + _output.Write(inputStream, fileName));
        }

        public void PrintImage(Stream imageFront, Stream imageBack, string fileName)
        {
            var name = Path.GetFileNameWithoutExtension(fileName ?? "card");
            var extension = Path.GetExtension(fileName ?? "");
            if (string.IsNullOrEmpty(extension))
                extension = ".png";
            var paths = new List<string>();
            if (imageFront != null)
                paths.Add(_output.Write(imageFront, name + "-front" + extension));
            if (imageBack != null)
                paths.Add(_output.Write(imageBack, name + "-back" + extension));
            _output.Say("Print: " + string.Join(", ", paths));
        }
    }

    /// <summary>The share sheet: the file(s) are "shared" into the output folder.</summary>
    sealed class HostShareService : IShareService
    {
        readonly OutputFolder _output;

        public HostShareService(OutputFolder output) => _output = output;

        public void ShareImages(string subject, string message, ImageSource[] images)
        {
            var paths = new List<string>();
            var index = 0;
            foreach (var image in images ?? Array.Empty<ImageSource>())
            {
                index++;
                if (!(image is StreamImageSource source) || source.Stream == null)
                    continue;
                // Off the main thread: the picture's stream function may itself want the main thread.
                using (var stream = Task.Run(() => source.Stream(CancellationToken.None)).GetAwaiter().GetResult())
                {
                    if (stream != null)
                        paths.Add(_output.Write(stream, $"{subject ?? "image"}-{index}.png"));
                }
            }
            _output.Say($"Share: {Describe(subject, message)}: {string.Join(", ", paths)}");
        }

        public void ShareFile(string subject, string message, string filename, Stream fileStream)
        {
            _output.Say($"Share: {Describe(subject, message)}: {_output.Write(fileStream, filename)}");
        }

        static string Describe(string subject, string message) =>
            string.Join(" - ", new[] { subject, message }.Where(t => !string.IsNullOrWhiteSpace(t)));
    }

    /// <summary>The GPS: always at the position the host was started with.</summary>
    sealed class HostGeolocator : IGeolocator
    {
        // The places the server stand-in's geocoder knows (stubs/Server/data.json), for the reverse look-up:
        // the position's address is the nearest of them.
        static readonly (string City, string State, string Zip, double Lat, double Lon)[] s_places =
        {
            ("Reno", "NV", "89501", 39.5296, -119.8138),
            ("Reno", "NV", "89502", 39.497, -119.7745),
            ("Reno", "NV", "89503", 39.5389, -119.8366),
            ("Reno", "NV", "89509", 39.4996, -119.8277),
            ("Sparks", "NV", "89431", 39.5349, -119.7527),
            ("Sparks", "NV", "89434", 39.55, -119.71),
            ("Carson City", "NV", "89701", 39.1638, -119.7674),
            ("Carson City", "NV", "89703", 39.17, -119.8),
            ("Fernley", "NV", "89408", 39.608, -119.2518),
        };

        static readonly HttpClient s_http = new HttpClient();
        readonly double _latitude;
        readonly double _longitude;
        readonly string _geocodeUri;

        public HostGeolocator(double latitude, double longitude, string geocodeUri)
        {
            _latitude = latitude;
            _longitude = longitude;
            _geocodeUri = geocodeUri;
        }

        public event EventHandler<PositionErrorEventArgs> PositionError { add { } remove { } }

        public event EventHandler<PositionEventArgs> PositionChanged;

        public double DesiredAccuracy { get; set; } = 100;

        public bool IsListening { get; private set; }

        public bool SupportsHeading => false;

        public bool IsGeolocationAvailable => true;

        public bool IsGeolocationEnabled => true;

        Position Here() => new Position { Latitude = _latitude, Longitude = _longitude, Accuracy = 10, Timestamp = DateTimeOffset.Now };

        public Task<Position> GetLastKnownLocationAsync() => Task.FromResult(Here());

        /// <summary>
        /// Timeout, token and includeHeading are ignored, and the fixed position comes back at
        /// once; a device lookup waits for a fix and can time out or be cancelled.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false) =>
            Task.FromResult(Here());

        public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null)
        {
            if (position == null)
                return Task.FromResult(Enumerable.Empty<Address>());
            var place = s_places.OrderBy(p => Math.Pow(p.Lat - position.Latitude, 2) + Math.Pow(p.Lon - position.Longitude, 2)).First();
            IEnumerable<Address> addresses = new[]
            {
                new Address
                {
                    Thoroughfare = "1 Main St",
                    Locality = place.City,
                    AdminArea = place.State,
                    PostalCode = place.Zip,
                    Latitude = position.Latitude,
                    Longitude = position.Longitude,
                },
            };
            return Task.FromResult(addresses);
        }

        public async Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null)
        {
            var json = await s_http.GetStringAsync(_geocodeUri + "?address=" + Uri.EscapeDataString(address ?? ""));
            return JArray.Parse(json).Select(p => new Position
            {
                Latitude = (double)p["latitude"],
                Longitude = (double)p["longitude"],
                Timestamp = DateTimeOffset.Now,
            }).ToList();
        }

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
        {
            IsListening = true;
            // Raises PositionChanged once, synchronously, with the fixed position and never again,
            // whereas a device listener keeps reporting as the position changes.
            PositionChanged?.Invoke(this, new PositionEventArgs(Here()));
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            IsListening = false;
            return Task.FromResult(true);
        }
    }
}
