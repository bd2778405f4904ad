// The app starts on the phone stand-in (stubs/Host) and shows the login page.
using System;
using System.IO;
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
            var folder = Path.Combine(Path.GetTempPath(), "MemberMobileApp.Tests-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var phone = await PhoneHost.StartAsync(new HostOptions
                {
                    DataFolder = Path.Combine(folder, "data"),
                    OutputFolder = Path.Combine(folder, "output"),
                }))
                {
                    Assert.True(phone.IsIdle, phone.Screen);
                    Assert.Contains("(AccountView", phone.Screen);
                    var entries = phone.Elements.Where(e => e.Kind == "entry").ToList();
                    Assert.Contains(entries, e => !e.Text.Contains("(password)"));
                    Assert.Contains(entries, e => e.Text.Contains("(password)"));
                    phone.Find("Login", "button");
                    Assert.Empty(phone.Errors);
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
