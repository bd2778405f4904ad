using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    /// <summary>
    /// ProviderPlansViewModel
    /// </summary>
    /// <seealso cref="MemberMobileApp.ViewModels.Base.ViewModelBase" />
    public class ProviderPlansViewModel : ViewModelBase
    {
        /// <summary>
        /// The plans
        /// </summary>
        private ObservableCollection<string> _plans;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderPlansViewModel"/> class.
        /// </summary>
        public ProviderPlansViewModel()
        {
            Title = "Plans accepted at this location";
        }

        #region Properties

        /// <summary>
        /// Gets or sets the plans.
        /// </summary>
        /// <value>
        /// The plans.
        /// </value>
        public ObservableCollection<string> Plans
        {
            get { return _plans; }
            set
            {
                _plans = value;
                RaisePropertyChanged(() => Plans);
            }
        }

        #endregion

        /// <summary>
        /// Initializes the asynchronous.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        /// <returns></returns>
        public async override Task InitializeAsync(object navigationData)
        {
            try
            {
                // A direct cast, so any navigation data other than FacilityDetail throws and is
                // logged below, and the base initialization is then skipped.
                var locationDetail = (FacilityDetail)navigationData;
                await SetPlansAsync(locationDetail);
                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging("Member Mobile App - ", "ProviderPlansViewModel - InitializeAsync", ex);
            }
        }


        /// <summary>
        /// Sets the plans accepted at the facility.
        /// </summary>
        /// <param name="detail">The facility.</param>
        /// <returns></returns>
        private async Task<bool> SetPlansAsync(FacilityDetail detail)
        {
            try
            {
                // Plans are sorted with the default string comparer, so the list shows in
                // alphabetical order; null Plans throws and is logged, leaving Plans unset.
                Plans = new ObservableCollection<string>(detail.Plans.OrderBy(x => x));
                // Task.FromResult only wraps the value; nothing here runs asynchronously.
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging("Member Mobile App - ", "ProviderPlansViewModel - SetPlansAsync", ex);
                return await Task.FromResult(false);
            }
        }
    }
}
