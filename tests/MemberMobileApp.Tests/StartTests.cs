// The start: the app opens on its login page.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Share;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace MemberMobileApp.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task TheAppStartsOnTheLoginPage()
        {
            using var phone = await Phone.StartAsync();

            Assert.Contains("(AccountView", phone.Screen);
            // The login page has a plain entry for the name and one marked (password) for the
            // secret.
            var entries = phone.Elements.Where(e => e.Kind == "entry").ToList();
            Assert.Contains(entries, e => !e.Text.Contains("(password)"));
            Assert.Contains(entries, e => e.Text.Contains("(password)"));
            phone.Find("Login", "button");
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task TypingShowsTheValues()
        {
            using var phone = await Phone.StartAsync();

            // The first entry on the page is the user-name field, the one without the password
            // mark.
            phone.Type(phone.Elements.First(e => e.Kind == "entry").Number, "dmorgan");
            phone.Type(phone.Find("(password)", "entry"), "secret");

            Assert.Contains("entry: \"dmorgan\"", phone.Screen);
            Assert.Contains("entry: (password) \"secret\"", phone.Screen);
        }

        [Fact]
        public async Task LoginWithEmptyFieldsShowsTheLoginError()
        {
            using var phone = await Phone.StartAsync();

            phone.Tap(phone.Find("Login", "button"));

            Assert.Contains("(AccountView", phone.Screen);
            phone.Find("Invalid username and/or password", "label");
        }

        [Fact]
        public async Task ARootedDeviceIsWarnedAndAfterYesNotAgain()
        {
            var options = new HostOptions { Rooted = true };
            using (var phone = await Phone.StartAsync(options))
                Assert.Contains(phone.Dialogs, d => d.StartsWith("Warning!") && d.EndsWith("-> Yes"));

            // Reusing the first run's data folder shows that the Yes answer was saved: no dialog
            // appears and the app goes straight to the login page.
            using var again = await Phone.StartAsync(new HostOptions { Rooted = true, DataFolder = options.DataFolder });
            Assert.Empty(again.Dialogs);
            Assert.Contains("(AccountView", again.Screen);
        }

        [Fact]
        public async Task ARootedDeviceEndsTheAppAfterNo()
        {
            // The app ends its own process, so the phone runs as a program of its own here.
            var folder = Phone.NewFolder();
            // Both streams are redirected so the test can answer the dialog on standard input and
            // read the screen the host writes to standard output.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var argument in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--rooted", "--data", folder, "--output", folder })
                start.ArgumentList.Add(argument);
            using var phone = Process.Start(start);
            try
            {
                phone.StandardInput.WriteLine("No");
                // Reading the output starts before the wait for exit, so a full output pipe cannot
                // stall the host while the test waits for it to end.
                var screen = phone.StandardOutput.ReadToEndAsync();
                Assert.True(phone.WaitForExit(60_000), "The app kept running after No.");
                Assert.Contains("Do you want to proceed? [Yes] [No] -> No", await screen);
            }
            finally
            {
                // Kills the host if it outlived the timeout or an assert failed, so no process is
                // left running.
                if (!phone.HasExited)
                    phone.Kill();
            }
        }

        [Fact]
        public async Task TheContainerHandsOnTheDeviceServices()
        {
            using var phone = await Phone.StartAsync();

            // Assert.Same requires the very same object from both lookups, not two equal
            // instances.
            Assert.Same(DependencyService.Get<IPrintService>(), DependencyInjection.Resolve<IPrintService>());
            Assert.Same(DependencyService.Get<IShareService>(), DependencyInjection.Resolve<IShareService>());
        }
    }
}
