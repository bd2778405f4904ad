// Sign in, device verification, logout and session timeout against the server stand-in (issue 4).
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.RequestProvider;
using PhoneStandIn;
using Xunit;

namespace MemberMobileApp.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task ANewPhoneIsVerifiedThenSignsIn()
        {
            using var phone = await Phone.StartAsync();

            phone.SignIn("dmorgan");
            // The browser opens the server's send-code page, and the app link brings the user id
            // back. That shows the account-verified page instead of the landing page.
            Assert.Contains(phone.Lines, l => l.StartsWith($"Browser: {phone.ServerAddress}/account/sendcode?userId="));
            Assert.Contains(phone.Lines, l => l.StartsWith("App link: brarodormemberapp://devicemfa?userId="));
            Assert.Contains("(AccountVerifiedView", phone.Screen);

            phone.Tap(phone.Find("Go to Login", "button"));
            phone.SignIn("dmorgan");
            Assert.Contains("(LandingView", phone.Screen);
            // After a completed sign-in, the app's main page is the navigation drawer.
            Assert.IsType<Views.Navigation.NavigationDrawerView>(phone.App.MainPage);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task AWrongPasswordFailsAndTryAgainGoesBackToLogin()
        {
            using var phone = await Phone.StartAsync();
            // Tapping Login with the fields still empty already shows the invalid-credentials
            // label, before any password is tried.
            phone.Tap(phone.Find("Login", "toolbar"));
            phone.Find("Invalid username and/or password", "label");

            phone.SignIn("dmorgan", "wrong");
            // A wrong password stays on the logging-in page with the same label. Try again must
            // return to the login page and clear the label.
            Assert.Contains("(LoggingInView", phone.Screen);
            phone.Find("Invalid username and/or password", "label");

            phone.Tap(phone.Find("Try again", "button"));
            Assert.Contains("(AccountView", phone.Screen);
            Assert.False(phone.Shows("Invalid username"));

            // The request provider hands on the identity server's own answer.
            var reply = await DependencyInjection.Resolve<IRequestProvider>().PostStandardFormsDataRequestAsync<ClientRequestHeader, ClientRequestResponse>(
                GlobalSettings.TokenEndpoint, new ClientRequestHeader
                {
                    GrantType = "password", UserName = "dmorgan", Password = "wrong", ClientId = GlobalSettings.ClientId, ClientSecret = GlobalSettings.ClientSecret
                });
            // The failure comes back as a reply carrying the BadRequest status rather than as a
            // thrown exception.
            Assert.Equal(HttpStatusCode.BadRequest, reply.HttpStatusCode);
        }

        [Fact]
        public async Task ASavedUserNameIsShownAfterLogout()
        {
            using var phone = await Phone.StartAsync();
            phone.SignIn("dmorgan");
            phone.Tap(phone.Find("Go to Login", "button"));

            // The Save switch is turned on during the second visit to the login page. The later
            // logout must bring back both the name and the switch state.
            phone.Toggle(phone.Find("Save Email/Username", "switch"));
            phone.SignIn("dmorgan");
            phone.Menu();
            phone.Tap(phone.Find("Logout", "item"));
            phone.Tap(phone.Find("Login", "button"));

            Assert.Contains("entry: \"dmorgan\"", phone.Screen);
            phone.Find("on (Save Email/Username)", "switch");
        }

        [Fact]
        public async Task AFingerprintSignsInWithoutThePassword()
        {
            using var phone = await Phone.StartAsync(new HostOptions { Fingerprint = true });
            // With a fingerprint reader present, the associate switch already reads on, so the
            // first sign-in needs no toggle.
            phone.Find("on (Associate login with Fingerprint", "switch");

            // The first sign-in, with the switch on, keeps the login for the finger; after the device
            // verification the finger alone signs in.
            phone.SignIn("dmorgan");
            phone.Tap(phone.Find("Go to Login", "button"));
            Assert.Contains("(LandingView", phone.Screen);

            phone.Menu();
            phone.Tap(phone.Find("Logout", "item"));
            phone.Tap(phone.Find("Login", "button"));
            // After logout, the Login button on the logged-out page reaches the landing page
            // without any typed password.
            Assert.Contains("(LandingView", phone.Screen);
        }

        [Fact]
        public async Task ARejectedFingerprintKeepsNoLogin()
        {
            // Fingerprint = false rejects the finger, so after verification the app stays on the
            // login page. The login must not be kept in the secure cache.
            using var phone = await Phone.StartAsync(new HostOptions { Fingerprint = false });

            phone.SignIn("dmorgan");
            phone.Tap(phone.Find("Go to Login", "button"));

            Assert.Contains("(AccountView", phone.Screen);
            Assert.False(await DependencyInjection.Resolve<ICacheService>().Exists<LoginRequest>(CacheLocation.Secure, "UserLogin"));
        }

        [Fact]
        public async Task OfflineShowsTheNetworkDownPage()
        {
            using var phone = await Phone.StartAsync();
            // With the network off, sign-in shows the network-down page. Try login goes back, and
            // Use anyway enters the app without the server.
            phone.Offline();

            phone.SignIn("dmorgan");
            Assert.Contains("(NetworkDownView", phone.Screen);
            phone.Tap(phone.Find("Try login", "button"));
            Assert.Contains("(AccountView", phone.Screen);

            phone.SignIn("dmorgan");
            phone.Tap(phone.Find("Use anyway", "button"));
            Assert.Contains("(LandingView", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task DrawerLogoutRevokesTheTokens()
        {
            using var phone = await Phone.SignedInAsync();
            var auth = DependencyInjection.Resolve<IAuthenticationService>();
            // The access token is taken before logout so it can be checked against the server
            // afterwards.
            var token = await auth.GetLatestAccessToken();

            phone.Menu();
            phone.Tap(phone.Find("Logout", "item"));
            Assert.Contains("(LoggedOutView", phone.Screen);
            phone.Tap(phone.Find("Login", "button"));
            Assert.Contains("(AccountView", phone.Screen);

            Assert.False(Settings.IsAuthenticated);
            Assert.Null(await auth.GetLatestAccessToken());
            // The server also refuses the old token, so logout revokes it rather than only
            // clearing it on the phone.
            Assert.False(await auth.GetUserInfo(token));
        }

        [Fact]
        public async Task AnIdleSessionEndsAfterFifteenMinutes()
        {
            using var phone = await Phone.SignedInAsync();

            // The first resume value keeps the session and the second ends it, so the idle limit
            // falls between them. The ended session also loses its cached access token.
            phone.Sleep();
            phone.Resume(5);
            Assert.Contains("(LandingView", phone.Screen);

            phone.Sleep();
            phone.Resume(20);
            Assert.Contains("(AccountView", phone.Screen);
            Assert.Null(await DependencyInjection.Resolve<IAuthenticationService>().GetLatestAccessToken());
        }

        [Fact]
        public async Task RegisterForgotPasswordPrivacyAndDisclaimerOpenTheBrowser()
        {
            using var phone = await Phone.StartAsync();

            phone.Tap(phone.Find("Create account", "tap"));
            phone.Tap(phone.Find("Forgot password?", "tap"));
            phone.Tap(phone.Find("Privacy Policy", "button"));
            phone.Tap(phone.Find("Disclaimer", "button"));

            // The exact order matters. Register and forgot-password each open in the browser and
            // return through the app link, while the privacy and disclaimer buttons open external
            // pages with no app link.
            Assert.Equal(new[]
            {
                $"Browser: {phone.ServerAddress}/register?Audience=member&redirectUri=brarodormemberapp://devicemfa",
                "App link: brarodormemberapp://devicemfa",
                $"Browser: {phone.ServerAddress}/account/forgotpassword?Audience=member&redirectUri=brarodormemberapp://devicemfa",
                "App link: brarodormemberapp://devicemfa",
                "Browser: https://www.planprovider.example/about-us/notice-of-privacy-practices/",
                "Browser: https://www.planprovider.example/statement-of-nondiscrimination/",
            }, phone.Lines.Where(l => l.StartsWith("Browser:") || l.StartsWith("App link:")));
            Assert.Contains("(AccountView", phone.Screen);
        }

        [Fact]
        public async Task TokenRules()
        {
            using var phone = await Phone.SignedInAsync();
            var auth = DependencyInjection.Resolve<IAuthenticationService>();
            var cache = DependencyInjection.Resolve<ICacheService>();
            var scopes = string.Join(" ", GlobalSettings.ClientScopes);

            // A token still valid is kept; an expired one is refreshed and the new one is accepted.
            var old = await auth.GetLatestAccessToken();
            Assert.Equal(old, await auth.GetLatestAccessToken());
            // Writing a past time to the cached expiry key makes the next call refresh instead of
            // returning the kept token.
            await cache.SetCachedValue<DateTimeOffset?>(CacheLocation.Secure, "brarodormemberapp_accesstoken_expiry", DateTimeOffset.Now.AddMinutes(-1));
            var fresh = await auth.GetLatestAccessToken();
            Assert.NotEqual(old, fresh);
            Assert.True(await auth.GetUserInfo(fresh));

            // A revoked refresh token gives no new access token.
            var refresh = await cache.GetCachedValue<string>(CacheLocation.Secure, "brarodormemberapp_refreshtoken");
            Assert.True((await auth.LogoutAsync()).Successful);
            // Putting the old refresh token back after logout shows that the server revoked it:
            // the refresh fails and no access token is returned.
            await cache.SetCachedValue(CacheLocation.Secure, "brarodormemberapp_refreshtoken", refresh);
            Assert.Null(await auth.GetLatestAccessToken());

            // A failed sign-in after a session leaves no one signed in; a user the server does not
            // know as a member yet is MemberUnknown; offline is NoConnectivity.
            Assert.Equal(LoginResult.Succeeded, await auth.LoginAsync("dmorgan", Phone.Password, scopes));
            Assert.Equal(LoginResult.Failed, await auth.LoginAsync("dmorgan", "wrong", scopes));
            Assert.False(Settings.IsAuthenticated);
            Assert.Equal(LoginResult.MemberUnknown, await auth.LoginAsync("emorgan", Phone.Password, scopes));
            phone.Offline();
            Assert.Equal(LoginResult.NoConnectivity, await auth.LoginAsync("dmorgan", Phone.Password, scopes));
        }
    }
}
