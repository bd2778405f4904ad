// The home page and the drawer menu after sign-in (issue 5).
using System.Net;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.ProviderDirectory;
using Xunit;

namespace MemberMobileApp.Tests
{
    /// <summary>
    /// Each test starts its own phone through Phone.SignedInAsync and disposes it with using, so no
    /// screen state carries from one test to the next; the assembly turns off test parallelization,
    /// so the tests run one at a time.
    /// </summary>
    public class HomeTests
    {
        [Fact]
        public async Task TheHomePageGreetsTheMemberWithTheServersCounts()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");

            // Counted by hand in stubs/Server/data.json for family A (0012345600-02): 3 Pended claims,
            // 13 Paid + 11 Posted, 8 Approved referrals.
            Assert.Contains("(LandingView", phone.Screen);
            // The element numbers returned here are discarded: these calls serve only to look each
            // text up on the home page.
            phone.Find("Daniel!", "label");
            phone.Find("0012345600", "label");
            phone.Find("Your PCP is SMITH, JANE MD", "label");
            // Pended claims are shown as Pending, and Posted claims are counted into the Paid
            // figure together with Paid ones.
            phone.Find("My Claims | 3 Pending, 24 Paid", "item");
            phone.Find("My Referrals | 8 Approved", "item");
        }

        [Fact]
        public async Task AnotherUserSeesTheirOwnNumbers()
        {
            using var phone = await Phone.SignedInAsync("dmorgan");
            // After Logout the logged-out page offers a Login button that leads back to the login
            // page.
            phone.Menu();
            phone.Tap(phone.Find("Logout", "item"));
            phone.Tap(phone.Find("Login", "button"));

            // The second user is new on this phone, so the first sign-in stops at device
            // verification; after Go to Login the user signs in again and lands on the home page.
            phone.SignIn("crivera");
            phone.Tap(phone.Find("Go to Login", "button"));
            phone.SignIn("crivera");

            // Family B (0098765400) in data.json: 1 Pended claim, 2 Paid + 2 Posted, 1 Approved referral.
            phone.Find("Carlos!", "label");
            phone.Find("0098765400", "label");
            phone.Find("Your PCP is OKAFOR, GRACE DO", "label");
            phone.Find("My Claims | 1 Pending, 4 Paid", "item");
            phone.Find("My Referrals | 1 Approved", "item");
            // Nothing from the previous member's home page is left on screen.
            Assert.False(phone.Shows("Daniel"));
        }

        [Fact]
        public async Task EveryMenuItemOpensItsPage()
        {
            using var phone = await Phone.SignedInAsync();
            var pages = new[]
            {
                ("Find a Provider", "ProviderQuickSearchView"), ("My Claims", "ClaimsHeaderView"),
                ("My Benefits", "CoverageDetailsView"), ("ID Card", "IdCardListView"),
                ("My Referrals", "ReferralHeaderView"), ("Contact Us", "ContactUsView"),
                ("Settings", "UserSettingsView"), ("Home", "LandingView"), ("Logout", "LoggedOutView"),
            };

            // Logout comes last in the list because it leaves the member on the logged-out page.
            foreach (var (item, view) in pages)
            {
                // The drawer is opened again on every pass before its item is tapped.
                phone.Menu();
                phone.Tap(phone.Find(item, "item"));
                // The screen text holds the view's type name after an opening parenthesis, so a
                // prefix match names the page.
                Assert.Contains($"({view}", phone.Screen);
            }
            // Moving between pages leaves the navigation view in place as the app's main page.
            Assert.IsType<Views.Navigation.CustomNavigationView>(phone.App.MainPage);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task TheLogoutTileLogsOut()
        {
            using var phone = await Phone.SignedInAsync();

            // This is the Logout tile on the home page itself, tapped without opening the drawer.
            phone.Tap(phone.Find("Logout", "item"));

            Assert.Contains("(LoggedOutView", phone.Screen);
            Assert.IsType<Views.Navigation.CustomNavigationView>(phone.App.MainPage);
            // Both the settings flag and the authentication service's token must be cleared.
            Assert.False(Settings.IsAuthenticated);
            Assert.Null(await DependencyInjection.Resolve<IAuthenticationService>().GetLatestAccessToken());
        }

        [Fact]
        public async Task AnOfflineReplyIsNotCached()
        {
            using var phone = await Phone.SignedInAsync();
            var directory = DependencyInjection.Resolve<IProviderDirectoryService>();

            phone.Offline();
            Assert.NotEqual(HttpStatusCode.OK, (await directory.GetPlans()).HttpStatusCode);
            // The second call comes back OK with results, so the failed offline reply was not kept
            // and handed out again.
            phone.Online();
            var plans = await directory.GetPlans();
            Assert.Equal(HttpStatusCode.OK, plans.HttpStatusCode);
            Assert.NotEmpty(plans.Data.Results);
        }
    }
}
