/*
 * Builds one process-wide Autofac container that maps each view model, helper and service
 * interface to its implementation, and hands out instances through static calls.
 * RegisterDependencies has to run before IsRegistered or Resolve, because both read the static
 * container it stores. View models are registered by their own type and get a new instance on each
 * resolve. Most services are one shared instance, and device services are fetched from
 * Xamarin.Forms DependencyService at resolve time. The stored UseMockData setting decides, at
 * registration time, whether the data services are the live ones or their Mock counterparts.
 */
using Akavache;
using Autofac;
using FreshEssentials;
using MemberMobileApp.Helpers.ProviderDirectory;
using MemberMobileApp.Services.Accumulators;
using MemberMobileApp.Services.AppVersion;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Claims;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Services.CertificateValidation;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Gps;
using MemberMobileApp.Services.Gps.Abstractions;
using MemberMobileApp.Services.IdCards;
using MemberMobileApp.Services.Navigation;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.Products;
using MemberMobileApp.Services.ProviderDirectory;
using MemberMobileApp.Services.Referrals;
using MemberMobileApp.Services.Share;
using MemberMobileApp.Services.Session;
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.ViewModels.Account;
using MemberMobileApp.ViewModels.Claims;
using MemberMobileApp.ViewModels.Common;
using MemberMobileApp.ViewModels.Coverage;
using MemberMobileApp.ViewModels.Documents;
using MemberMobileApp.ViewModels.IdCards;
using MemberMobileApp.ViewModels.Navigation;
using MemberMobileApp.ViewModels.ProviderDirectory;
using MemberMobileApp.ViewModels.Referrals;
using MemberMobileApp.ViewModels.UserSettings;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using Xamarin.Forms;

namespace MemberMobileApp.Helpers
{
    public class DependencyInjection
    {
        /// <summary>
        /// Null until RegisterDependencies first runs; each later run disposes it and stores a
        /// freshly built one, so instances resolved earlier belong to a disposed container.
        /// </summary>
        static IContainer _container;
        public static void RegisterDependencies()
        {
            var builder = new Autofac.ContainerBuilder();

            //NAVIGATION
            builder.RegisterType<NavigationDrawerViewModel>()
                   .As<INavigationDrawerViewModel>()
                   .SingleInstance();

            // Registered without As or a lifetime, so it resolves only by its concrete type and
            // each Resolve builds a new instance, unlike the drawer view model above, which is
            // shared.
            builder.RegisterType<NavigationDrawerMasterViewModel>();

            builder.RegisterType<LandingViewModel>();

            //ACCOUNT
            builder.RegisterType<AccountViewModel>();
            builder.RegisterType<LoggingInViewModel>();
            builder.RegisterType<LoggedOutViewModel>();
            builder.RegisterType<AccountVerifiedViewModel>();

            //PROVIDER DIRECTORY
            builder.RegisterType<ProviderQuickSearchViewModel>();
            builder.RegisterType<ProviderSearchResultsViewModel>();
            builder.RegisterType<ProviderAdvancedSearchViewModel>();
            builder.RegisterType<ProviderDetailsViewModel>();
            builder.RegisterType<ProviderPlansViewModel>();

            //CLAIMS
            builder.RegisterType<ClaimsHeaderViewModel>();
            builder.RegisterType<ClaimDetailsViewModel>();

            //COVERAGE
            builder.RegisterType<CoverageDetailsViewModel>();

            //DOCUMENTS
            builder.RegisterType<ShowDocumentViewModel>();

            //REFERRALS
            builder.RegisterType<ReferralHeaderViewModel>();

            //ID CARDS
            builder.RegisterType<IdCardListViewModel>();
            builder.RegisterType<IdCardImageViewModel>();

            //User Settings
            builder.RegisterType<UserSettingsViewModel>();
            builder.RegisterType<ContactUsViewModel>();

            //COMMON
            builder.RegisterType<NetworkDownViewModel>();

            // HELPERS
            builder.RegisterType<ProviderSearchViewModelHelper>().As<IProviderSearchViewModelHelper>();

            //SERVICES
            builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            // SingleInstance gives one object per container, so authentication, cache, GPS, user
            // settings, certificate pinning and session state are shared by everything that
            // resolves them until the container is rebuilt.
            builder.RegisterType<AuthenticationService>().As<IAuthenticationService>().SingleInstance();
            builder.RegisterType<AkavacheCacheService>().As<ICacheService>().SingleInstance();
            builder.RegisterType<GpsService>().As<IGpsService>().SingleInstance();
            // With no lifetime set, these resolve to a new object on every request, so nothing
            // they hold is shared between consumers.
            builder.RegisterType<RequestProvider>().As<IRequestProvider>();
            // Autofac resolves an interface to its last registration, so the shared real or Mock
            // provider directory service registered below takes the place of this one.
            builder.RegisterType<ProviderDirectoryService>().As<IProviderDirectoryService>();
            builder.RegisterType<Services.Logging.Logging>().As<ILogging>();
            builder.RegisterType<ProactiveLoader>().As<IProactiveLoader>();
            builder.RegisterType<UserSettingsService>().As<IUserSettingsService>().SingleInstance();
            builder.RegisterType<CertificatePinning>().As<ICertificatePinning>().SingleInstance();
            builder.RegisterType<SessionService>().As<ISessionService>().SingleInstance();
            // The device's own services come from the platform project, through DependencyService.
            builder.Register(c => DependencyService.Get<IAppVersionService>());
            // The geolocator comes from the plugin's static Current property rather than
            // DependencyService; like the lambdas around it, it is fetched again on each resolve
            // because no lifetime is set.
            builder.Register(c => CrossGeolocator.Current);
            builder.Register(c => DependencyService.Get<ILocalize>());
            builder.Register(c => DependencyService.Get<IPrintService>());
            builder.Register(c => DependencyService.Get<IShareService>());

            // Read once here, so changing UseMockData later has no effect until
            // RegisterDependencies runs again; both branches register the same eight interfaces.
            if (!Settings.UseMockData)
            {
                builder.RegisterType<ProviderDirectoryService>().As<IProviderDirectoryService>().SingleInstance();
                builder.RegisterType<ProductsService>().As<IProductsService>().SingleInstance();
                builder.RegisterType<DocumentService>().As<IDocumentsService>().SingleInstance();
                builder.RegisterType<CoverageService>().As<ICoverageService>().SingleInstance();
                builder.RegisterType<ClaimsService>().As<IClaimsService>().SingleInstance();
                builder.RegisterType<AccumulatorsService>().As<IAccumulatorsService>().SingleInstance();
                builder.RegisterType<ReferralService>().As<IReferralService>().SingleInstance();
                builder.RegisterType<IdCardService>().As<IIdCardsService>().SingleInstance();
            }
            else
            {
                builder.RegisterType<MockProviderDirectoryService>().As<IProviderDirectoryService>().SingleInstance();
                builder.RegisterType<MockProductsService>().As<IProductsService>().SingleInstance();
                builder.RegisterType<MockDocumentsService>().As<IDocumentsService>().SingleInstance();
                builder.RegisterType<MockCoverageService>().As<ICoverageService>().SingleInstance();
                builder.RegisterType<MockClaimsService>().As<IClaimsService>().SingleInstance();
                builder.RegisterType<MockAccumulatorsService>().As<IAccumulatorsService>().SingleInstance();
                builder.RegisterType<MockReferralService>().As<IReferralService>().SingleInstance();
                builder.RegisterType<MockIdCardService>().As<IIdCardsService>().SingleInstance();
            }

            // Disposing the old container also disposes the disposable components it created, such
            // as its shared services, before the replacement is built.
            _container?.Dispose();
            _container = builder.Build();
        }
        /// <summary>
        /// Fails if called before RegisterDependencies, as _container is still null.
        /// </summary>
        public static bool IsRegistered<T>()
        {
            return _container.IsRegistered<T>();
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, instead of throwing when T has no
        /// registration, so a caller has to check the result.
        /// </summary>
        public static T Resolve<T>()
        {
            if (!_container.IsRegistered<T>())
                return default(T);

            return _container.Resolve<T>();
        }
    }
}
