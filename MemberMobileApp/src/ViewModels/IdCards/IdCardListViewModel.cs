/*
 * Shows the signed-in member's list of available ID cards, read from the secure cache or fetched
 * from the ID cards service, and opens the image page for a tapped card. InitializeAsync loads the
 * list and then records an analytics event. GetIdCardList ends in either the populated list or the
 * no-connection state, and clears the loading flag in both. NavigationItemCommand passes the
 * chosen IdCardListItem on to IdCardImageViewModel, which loads that card's images from its
 * MemberNumber.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.IdCards;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.IdCards;
using MemberMobileApp.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.IdCards
{
    public class IdCardListViewModel : ViewModelBase
    {
        private readonly IIdCardsService _idCardsService;
        private readonly ICacheService _cacheService;

        private ObservableCollection<IdCardListItem> _idCards;
        private bool _showNoConnection;
        /// <summary>
        /// True from construction, so the loading indicator shows before InitializeAsync runs.
        /// </summary>
        private bool _showInitLoad = true;

        public IdCardListViewModel(IIdCardsService idCardsService, ICacheService cacheService)
        {
            _idCardsService = idCardsService;
            _cacheService = cacheService;
        }

        #region -- Public Properties --
        public ObservableCollection<IdCardListItem> IdCards
        {
            get => _idCards;
            set
            {
                _idCards = value;
                RaisePropertyChanged(() => IdCards);
            }
        }

        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        public bool ShowNoConnection
        {
            get => _showNoConnection;
            set
            {
                _showNoConnection = value;
                RaisePropertyChanged(() => ShowNoConnection);
            }
        }

        /// <summary>
        /// A new Command is built on each read; a null item is ignored in NavigateToImageAsync.
        /// </summary>
        public ICommand NavigationItemCommand
          => new Command<IdCardListItem>(async (IdCardListItem item) => await NavigateToImageAsync(item));
        #endregion

        #region -- Overrides --
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                await base.InitializeAsync(navigationData);

                // GetIdCardList catches its own exceptions, so the analytics event below is
                // tracked even when loading fails or shows no connection.
                await GetIdCardList();

                var properties = new Dictionary<string, string>
                {
                    { "Product", Settings.MemberProduct }
                };
                Analytics.TrackEvent("IDCards", properties);
            }
            catch (Exception ex)
            {
                // Only failures from base initialization or analytics reach here.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardListViewModel - InitializeAsync", ex);
            }
        }
        #endregion

        #region -- Private Helpers --
        private async Task GetIdCardList()
        {
            try
            {
                // The cache key is per signed-in member, as the per-member key of a single card's
                // images.
                var cachedIdCards = await _cacheService
                    .GetCachedValue<IEnumerable<IdCardListItem>>(CacheLocation.Secure, $"id_card_list_{Settings.MemberNumber}");

                if (cachedIdCards is null)
                {
                    var results = await _idCardsService.GetAvailableCardsAsync(Settings.MemberNumber);

                    // A 503, or any reply without data (a failed request or none at all), shows the
                    // no-connection state.
                    if (results?.Data?.Results == null || results.HttpStatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        ShowInitLoad = false;
                        ShowNoConnection = true;
                        return;
                    }

                    // The service results pass through GetLatestOnly, and its output is what the
                    // list shows.
                    cachedIdCards = results?.Data?.Results.GetLatestOnly();
                }

                // Replacing the whole collection raises the change for IdCards, so the bound list
                // refreshes in one step.
                IdCards = new ObservableCollection<IdCardListItem>(cachedIdCards);
                ShowInitLoad = false;
            }
            catch (Exception ex)
            {
                // After an exception, ShowInitLoad stays true and neither the list nor the
                // no-connection state is shown.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardListViewModel - GetIdCardList", ex);
            }
        }

        private async Task NavigateToImageAsync(IdCardListItem item)
        {
            if (item != null)
            {
                // The tapped item becomes the navigation data, which
                // IdCardImageViewModel.InitializeAsync reads for the member number.
                await NavigationService.NavigateToAsync<IdCardImageViewModel>(item);
            }
        }
        #endregion
    }
}
