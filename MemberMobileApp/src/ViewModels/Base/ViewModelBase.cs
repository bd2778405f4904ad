/*
 * Base for every view model. It resolves the navigation, logging and session services from the
 * container and holds the bindable Title, IsBusy and BackgroundImage. It also defines the
 * InitializeAsync hook, which subclasses override and await at their end. CheckSession uses Title
 * to recognize the sign-in pages.
 */
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.Navigation;
using MemberMobileApp.Services.Session;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Base
{
    public abstract class ViewModelBase : ExtendedBindableObject
    {
        /// <summary>
        /// Resolved in the base constructor rather than injected, so subclasses with their own
        /// constructor parameters still receive them without passing them through.
        /// </summary>
        protected readonly INavigationService NavigationService;
        protected readonly ILogging LoggingService;
        protected readonly ISessionService SessionService;
        private string _title;
        private bool _isBusy;
        private Xamarin.Forms.Image _backgroundImage;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public bool IsBusy
        {
            get
            {

                return _isBusy;

            }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public Xamarin.Forms.Image BackgroundImage
        {
            get
            {
                return _backgroundImage;
            }
            set
            {
                _backgroundImage = value;
                RaisePropertyChanged(() => BackgroundImage);
            }
        }

        protected ViewModelBase()
        {
            NavigationService = DependencyInjection.Resolve<INavigationService>();
            LoggingService = DependencyInjection.Resolve<ILogging>();
            SessionService = DependencyInjection.Resolve<ISessionService>();

            // Each view model gets its own Image instance, loaded from an embedded resource in
            // this assembly.
            BackgroundImage = new Xamarin.Forms.Image { Source = Xamarin.Forms.ImageSource.FromResource("MemberMobileApp.images.woman_on_bicycle_small_cropped.png", typeof(ViewModelBase).Assembly) };
        }

        /// <summary>
        /// The default does nothing and returns a completed task; subclasses await it after their
        /// own setup.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and the session check may still be
        /// running when they continue. Title is compared with the exact strings that the account
        /// view models set in their constructors, so changing one of those titles changes this
        /// check.
        /// </summary>
        protected async void CheckSession()
        {
            //If app initializes with these pages, no valid session exists. 
            // Clear out idle time and run our session checker to kill the 
            // session. 
            if (Title == "Logged Out" || Title == "Brarodor Health" || Title == "Logging in...")
            {
                await SessionService.SetIdleTimeAsync();
            }
            await SessionService.NavigationSessionCheckerAsync();
        }
    }
}
