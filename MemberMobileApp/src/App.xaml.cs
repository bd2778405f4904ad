using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.CertificateValidation;
using MemberMobileApp.Services.Navigation;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.Session;
using MemberMobileApp.Services.AppVersion;
using MemberMobileApp.Resx;

namespace MemberMobileApp
{
    public partial class App : Application
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public App()
        {
            InitializeComponent();
            // These flags are reset on every construction. A CheckForRootedDevice call made before
            // this runs is overwritten here, so it has to come after the App is created.
            Settings.IsDeviceRooted = false;
            Settings.UseMockData = false;
            // Design mode stays on until OnStart has opened navigation.
            Settings.IsDesignMode = true;

            // Registration must come before any IsRegistered or Resolve call below.
            DependencyInjection.RegisterDependencies();

            // Pinning is set up here, before OnStart navigates or preloads, so that later requests
            // go through it. If nothing is registered, the app runs without it.
            if (DependencyInjection.IsRegistered<ICertificatePinning>())
            {
                DependencyInjection.Resolve<ICertificatePinning>().Init();
            }
        }

        /// <summary>
        /// Handles navigation.
        /// </summary>
        private async Task InitNavigation()
        {
            var navigationService = DependencyInjection.Resolve<INavigationService>();
            await navigationService.InitializeAsync();
        }

        /// <summary>
        /// Set the Culture of the Application.
        /// </summary>
        private void SetCulture()
        {
            // The culture is set before navigation so the first pages load resources in this
            // language.
            var ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            AppResources.Culture = ci;
            DependencyService.Get<ILocalize>().SetLocale(ci);
        }

        /// <summary>
        /// Set Application Version and Device Type.
        /// </summary>
        private void SetDeviceInfo()
        {
            var appVersion = DependencyService.Get<IAppVersionService>().GetVersion();
            var appBuild = DependencyService.Get<IAppVersionService>().GetBuild();

            // On any other platform, DeviceType keeps whatever value it held before.
            if (Device.RuntimePlatform == "iOS")
            {
                Settings.DeviceType = "iOS Device";
            }
            else if (Device.RuntimePlatform == "Android")
            {
                Settings.DeviceType = "Android Device";
            }

            Settings.AppVersion = appVersion;
            Settings.AppBuild = appBuild;
        }

        protected override async void OnStart()
        {
            // Handle when your app starts
            base.OnStart();

            // This is to avoid starting the app when running Unit Test
            if (Device.RuntimePlatform != "UWP")
            {
                // Handle Culture
                SetCulture();

                // Handle Device Info
                SetDeviceInfo();

                // Awaited so that design mode ends and preloading starts only after the first view
                // is open.
                await InitNavigation();

                // Once the first page shows, a rooted device is warned about (and asked only once).
                await SecurityHelper.CheckForSecurityRisks();
            }

            // This is outside the platform check, so it also runs on UWP.
            Settings.IsDesignMode = false;

            // Check if app loader is registered
            if (DependencyInjection.IsRegistered<IProactiveLoader>())
            {
                // Load App data after the Open View
                await DependencyInjection.Resolve<IProactiveLoader>().LoadAppStartData();
            }
        }

        protected override async void OnSleep()
        {
            // Check if the Session Service is registered
            if (DependencyInjection.IsRegistered<ISessionService>())
            {
                // Record Sleep Start
                await DependencyInjection.Resolve<ISessionService>().SetIdleTimeAsync(DateTime.Now);
            }
        }

        protected override async void OnResume()
        {
            // Check if the Session Service is registered
            if (DependencyInjection.IsRegistered<ISessionService>())
            {
                // Update last activity and stop counter
                await DependencyInjection.Resolve<ISessionService>().OnResumeSessionCheckerAsync();
            }
        }

        /// <summary>
        /// A brarodormemberapp:// link (the identity server sending the member back to the app)
        /// goes to the signing-in page, which finishes the device verification or the sign-in.
        /// </summary>
        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            await DependencyInjection.Resolve<INavigationService>().NavigateToAsync<ViewModels.Account.LoggingInViewModel>(uri.ToString());
        }

        /// <summary>
        /// Records whether the device is rooted.
        /// </summary>
        /// <param name="isRooted">If set to <c>true</c> then device rooted.</param>
        public static void CheckForRootedDevice(bool isRooted)
        {
            Settings.IsDeviceRooted = isRooted;
        }
    }
}
