// The start: the app opens on its login page.
using System.Linq;
using System.Threading.Tasks;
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
    }
}
