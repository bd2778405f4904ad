// The start: the app opens on its login page.
using System.Linq;
using System.Threading.Tasks;
using PhoneStandIn;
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

            using var again = await Phone.StartAsync(new HostOptions { Rooted = true, DataFolder = options.DataFolder });
            Assert.Empty(again.Dialogs);
            Assert.Contains("(AccountView", again.Screen);
        }
    }
}
