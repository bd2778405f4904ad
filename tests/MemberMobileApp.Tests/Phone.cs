// Test helper: a new phone (the stand-in of stubs/Host) with folders of its own, and a member's sign-in on it.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PhoneStandIn;

namespace MemberMobileApp.Tests
{
    static class Phone
    {
        public const string Password = "Password1!";

        /// <summary>Starts the app on a new phone; options may set anything but the folders.</summary>
        public static Task<PhoneHost> StartAsync(HostOptions options = null)
        {
            options = options ?? new HostOptions();
            var folder = NewFolder();
            options.DataFolder = options.DataFolder ?? Path.Combine(folder, "data");
            options.OutputFolder = Path.Combine(folder, "output");
            return PhoneHost.StartAsync(options);
        }

        /// <summary>A new folder name for one phone's storage and output.</summary>
        public static string NewFolder() => Path.Combine(Path.GetTempPath(), "MemberMobileApp.Tests", Guid.NewGuid().ToString("N"));

        /// <summary>Starts a new phone and signs the user in, through the device verification a new phone needs.</summary>
        public static async Task<PhoneHost> SignedInAsync(string user = "dmorgan", HostOptions options = null)
        {
            var phone = await StartAsync(options);
            phone.SignIn(user);
            if (phone.Shows("Go to Login"))
            {
                phone.Tap(phone.Find("Go to Login", "button"));
                if (phone.Shows("(AccountView")) // with a fingerprint reader the finger signs in
                    phone.SignIn(user);
            }
            return phone;
        }

        /// <summary>Types the user name and password on the login page and taps Login.</summary>
        public static void SignIn(this PhoneHost phone, string user, string password = Password)
        {
            phone.Type(phone.Elements.First(e => e.Kind == "entry" && !e.Text.Contains("(password)")).Number, user);
            phone.Type(phone.Elements.First(e => e.Kind == "entry" && e.Text.Contains("(password)")).Number, password);
            phone.Tap(phone.Find("Login", "button"));
        }
    }
}
