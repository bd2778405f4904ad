// Settings and Contact us (issue 11).
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PhoneStandIn;
using Xunit;

namespace MemberMobileApp.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Element numbers follow screen order, so the first switch numbered above the section's
        /// label is the one under that section. First throws if no such switch exists.
        /// </summary>
        static int Switch(PhoneHost phone, string section) =>
            phone.Elements.First(e => e.Kind == "switch" && e.Number > phone.Find(section, "label")).Number;

        [Fact]
        public async Task GpsOffThenTheHomeAddressAsDefaultIsWhatTheQuickSearchUses()
        {
            // The phone is in Carson City; the home address of dmorgan is in Reno, 25 miles away.
            using var phone = await Phone.SignedInAsync("dmorgan", new HostOptions { Position = (39.1638, -119.7674) });
            phone.Open("Settings");
            // Location Services starts on, so this first toggle turns GPS off and the second
            // toggle below turns it back on.
            phone.Toggle(Switch(phone, "Location Services"));
            phone.Tap(phone.Find("Manual Search (Location Off)", "tap"));
            Assert.DoesNotContain(phone.Elements, e => e.Kind == "picker"); // the row is disabled with GPS off
            Assert.False(phone.Shows("Biometric Services")); // no fingerprint reader
            phone.Open("Find a Provider");
            Assert.Contains("(Enter City, State, Zip, or County) \"\"", phone.Screen);

            phone.Open("Settings");
            phone.Toggle(Switch(phone, "Location Services"));
            phone.Choose("Manual Search", "Your Home");
            phone.Open("Find a Provider");
            phone.Find("\"Your Home\"", "autocomplete");
            phone.Tap(phone.Find("Search", "button"));

            // Each provider item carries its distance as "<number> mi |", and the regex takes the
            // number: "3.2 mi | ..." gives 3.2.
            var miles = phone.Elements.Where(e => e.Kind == "item" && e.Text.Contains(" mi |"))
                .Select(e => double.Parse(Regex.Match(e.Text, @"([\d.]+) mi \|").Groups[1].Value)).ToList();
            Assert.NotEmpty(miles);
            // A nearest result under 5 miles shows that distances are measured from the chosen
            // home address, not from the phone's position. The list of distances is printed if the
            // check fails.
            Assert.True(miles.Min() < 5, string.Join(", ", miles));
        }

        [Fact]
        public async Task BiometricsTurnOnAndOff()
        {
            using var phone = await Phone.SignedInAsync("dmorgan", new HostOptions { Fingerprint = true });
            phone.Open("Settings");
            phone.Toggle(Switch(phone, "Biometric Services"));
            // Leaving and reopening Settings rebuilds the page, so the switch text shows the
            // stored value rather than only the tap.
            phone.Open("Home");
            phone.Open("Settings");
            Assert.StartsWith("on", phone.Element(Switch(phone, "Biometric Services")).Text);
            Assert.True(Helpers.Settings.BiometricsSettings);

            phone.Toggle(Switch(phone, "Biometric Services"));
            Assert.StartsWith("off", phone.Element(Switch(phone, "Biometric Services")).Text);
            Assert.False(Helpers.Settings.BiometricsSettings);
        }

        [Fact]
        public async Task ChangePasswordOpensThePageAndComesBackToTheLoginPage()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("Settings");
            phone.Tap(phone.Find("Change Password", "tap"));

            // Change Password opens the server's page in the browser with a redirect back to the
            // app, and that app link lands on the login page.
            Assert.Contains(phone.Lines, l => l.StartsWith("Browser: " + phone.ServerAddress + "/account/changepassword?")
                && l.EndsWith("redirectUri=brarodormemberapp://devicemfa"));
            Assert.Contains("App link: brarodormemberapp://devicemfa", phone.Lines);
            Assert.Contains("(AccountView", phone.Screen);
            phone.Find("Login", "button");
        }

        [Fact]
        public async Task TheSettingsAreStillSetAfterQuitAndStart()
        {
            var options = new HostOptions { Fingerprint = true };
            // Disposing the first phone at the end of this block quits the app. The second start
            // reuses its DataFolder, so only what the app saved there can carry over.
            using (var phone = await Phone.SignedInAsync("dmorgan", options))
            {
                phone.Open("Settings");
                phone.Choose("Your Location", "Your Home");
                phone.Toggle(Switch(phone, "Biometric Services"));
            }

            // Biometrics on: the finger signs in at the start.
            using var again = await Phone.StartAsync(new HostOptions { Fingerprint = true, DataFolder = options.DataFolder });
            Assert.Contains("(LandingView", again.Screen);
            again.Open("Settings");
            again.Find("Your Home | [change]", "tap");
            Assert.StartsWith("on", again.Element(Switch(again, "Location Services")).Text);
            Assert.StartsWith("on", again.Element(Switch(again, "Biometric Services")).Text);
        }

        [Fact]
        public async Task ContactUsDialsEachNumberAndAsksForDirections()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            phone.Open("Contact Us");
            foreach (var number in new[] { "(800) 555-0100", "(555) 010-0101", "(555) 010-0100" })
            {
                phone.Tap(phone.Find(number, "tap"));
                Assert.Equal("Open: tel:" + number, phone.Lines.Last());
            }
            phone.Tap(phone.Find("MapDirection.png", "tap"));

            // The directions link must carry the contact address as its destination and
            // coordinates as its origin, with each comma encoded as %2C.
            Assert.Matches(@"^Open: https://www\.google\.com/maps/dir/.*destination=100 Sample Way Springfield%2C ST 00000.*origin=39\.5296%2C-119\.8138", phone.Lines.Last());
        }
    }
}
