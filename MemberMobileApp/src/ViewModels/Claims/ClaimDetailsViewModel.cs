/*
 * Loads the Evidence of Benefits PDF for one claim and lets the user bookmark, print or share it.
 * InitializeAsync keeps the claim header passed in navigation, sets the bookmark icon from the
 * local cache, then fetches the document and turns its hex text into a MemoryStream that the page
 * binds to. The ShowInitLoad, ShowResults and ShowNoResults flags pick which state the page shows.
 * Bookmark state is a per-claim cache entry holding an image resource name, and the toggle reads
 * the current state from the icon's StyleId, so UpdateBookmark must run before the toggle is used.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Analytics;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Share;
using MemberMobileApp.ViewModels.Base;
using System.Collections.Generic;

namespace MemberMobileApp.ViewModels.Claims
{
    public class ClaimDetailsViewModel : ViewModelBase
    {
        private readonly IDocumentsService _documentsService;
        private readonly ICacheService _cacheService;
        private Stream _documentStream;
        private ImageSource _addBookmarkImage;
        /// <summary>
        /// Kept from InitializeAsync so the bookmark command can find the claim number again later.
        /// </summary>
        private object _navigationData;
        private bool _showNoResults;
        private bool _showResults;
        /// <summary>
        /// Starts true so the loading state shows until LoadMemberEob clears it in its finally
        /// block.
        /// </summary>
        private bool _showInitLoad = true;

        public ClaimDetailsViewModel(IDocumentsService documentsService, ICacheService cacheService)
        {
            _documentsService = documentsService;
            _cacheService = cacheService;

            Title = "Evidence of Benefits (EOB)";
        }

        public Stream DocumentStream
        {
            get { return _documentStream; }
            set
            {
                _documentStream = value;
                RaisePropertyChanged(() => DocumentStream);
            }
        }

        public ImageSource AddBookmarkImage
        {
            get { return _addBookmarkImage; }
            set
            {
                _addBookmarkImage = value;
                RaisePropertyChanged(() => AddBookmarkImage);
            }
        }

        public bool ShowInitLoad
        {
            get { return _showInitLoad; }
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        public bool ShowNoResults
        {
            get => _showNoResults;
            set
            {
                _showNoResults = value;
                RaisePropertyChanged(() => ShowNoResults);
            }
        }

        public bool ShowResults
        {
            get => _showResults;
            set
            {
                _showResults = value;
                RaisePropertyChanged(() => ShowResults);
            }
        }

        public ICommand AddBookmarkCommand => new Command(async () => await AddBookmarkCommandAsync());

        public ICommand PrintPdfCommand => new Command(async () => await PrintPdfAsync());

        public ICommand SharePdfCommand => new Command(async () => await SharePdfAsync());

        /// <summary>
        /// Flips the bookmark by comparing the icon's StyleId with the "off" resource name, then
        /// calls UpdateBookmark to reload the icon from the cache. The icon therefore always
        /// reflects what was stored, not the intended new state.
        /// </summary>
        private async Task AddBookmarkCommandAsync()
        {
            try
            {
                if (_navigationData != null)
                {
                    var claimHeader = _navigationData as ClaimsHeader;
                    if (claimHeader != null)
                    {
                        string cacheKey = "claimBookmark_" + claimHeader.ClaimNumber;

                        if (string.Equals(AddBookmarkImage.StyleId, "MemberMobileApp.images.bookmark_off.png")) //off
                        {
                            // The cached value is the "on" image resource name itself, and it
                            // expires one month after the current UTC time. After that,
                            // UpdateBookmark finds no entry and shows the icon as off again.
                            await _cacheService.SetCachedValue(CacheLocation.LocalMachine, cacheKey, "MemberMobileApp.images.bookmark_on.png", DateTime.UtcNow.AddMonths(1));
                        }
                        else
                        {
                            // An Exists check guards the delete, so turning off a bookmark that
                            // has already expired does nothing.
                            if (await _cacheService.Exists<string>(CacheLocation.LocalMachine, cacheKey))
                            {
                                await _cacheService.DeleteCachedValue<string>(CacheLocation.LocalMachine, cacheKey);
                            }
                        }
                    }

                    // If the navigation data was not a ClaimsHeader, claimHeader is null here.
                    // UpdateBookmark then throws on its ClaimNumber, and the catch below logs the
                    // error.
                    await UpdateBookmark(claimHeader);

                    UpdateAnalytics(nameof(AnalyticsDetail.UseBookmark));
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, $"{nameof(ClaimDetailsViewModel)} - Claims Detail Add Bookmark (EOB)", ex);
            }
        }

        /// <summary>
        /// Runs only after a document has loaded and the user agrees to the warning prompt. The
        /// analytics event is sent before the platform print service receives the stream.
        /// </summary>
        private async Task PrintPdfAsync()
        {
            if (_documentStream != null)
            {
                bool answer = await Application.Current.MainPage.DisplayAlert("Warning!",
                    "Are you sure you want to print your Protected Health Information? ", "Yes", "No");
                if (answer)
                {
                    UpdateAnalytics(nameof(AnalyticsDetail.UsePrint));
                    DependencyService.Get<IPrintService>().Print(_documentStream, "Claims_Report.pdf");
                }
            }
        }

        /// <summary>
        /// Works like PrintPdfAsync but passes the same stream to the platform share service under
        /// a fixed file name.
        /// </summary>
        private async Task SharePdfAsync()
        {
            if (_documentStream != null)
            {
                bool answer = await Application.Current.MainPage.DisplayAlert("Warning!",
                    "Are you sure you want to share your Protected Health Information? ", "Yes", "No");
                if (answer)
                {
                    UpdateAnalytics(nameof(AnalyticsDetail.UseShareorSave));
                    DependencyService.Get<IShareService>().ShareFile("Claims_Report.pdf", "", "Claims_Report.pdf", _documentStream);
                }
            }
        }

        /// <summary>
        /// The bookmark icon is set before the EOB request. An exception in UpdateBookmark skips
        /// LoadMemberEob, so ShowInitLoad stays true, and the catch only logs it.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                _navigationData = navigationData;

                var claimHeader = navigationData as ClaimsHeader;

                await UpdateBookmark(claimHeader);

                await LoadMemberEob(claimHeader?.ClaimNumber);

                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, $"{nameof(ClaimDetailsViewModel)} - InitializeAsync - Claims Detail (EOB)", ex);
            }
        }

        /// <summary>
        /// Uses only the first result's EobBinaryString. A null at any step of that chain leaves
        /// eobByte null, and the page then shows no results.
        /// </summary>
        private async Task LoadMemberEob(string claimNo)
        {
            try
            {
                var eobResult = await _documentsService.GetMemberEob(claimNo);
                var hexEob = eobResult?.Data?.Results?.FirstOrDefault()?.EobBinaryString;

                // The server sends the PDF as dash-separated hex pairs; each pair becomes one
                // byte, so "25-50-44" yields three bytes. A malformed pair throws and is caught
                // below.
                byte[] eobByte = hexEob?.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();

                if (eobByte != null)
                {
                    ShowResults = true;
                    DocumentStream = new MemoryStream(eobByte);
                }
                else 
                { 
                    ShowResults = false;
                    ShowNoResults = true;
                }

            }
            catch (Exception ex)
            {
                ShowNoResults = true;
                await LoggingService.ExceptionLogging(Settings.MemberNumber, $"{nameof(ClaimDetailsViewModel)} - LoadMemberEob()", ex);
            }
            finally
            {
                // Runs on success, on empty data and on failure alike, so the loading state always
                // ends once a load has been attempted.
                ShowInitLoad = false;
            }
        }

        /// <summary>
        /// Reads the per-claim cache entry and uses its stored resource name for both the image and
        /// its StyleId. With no entry, it falls back to the "off" image. The StyleId is the only
        /// state the toggle reads.
        /// </summary>
        private async Task UpdateBookmark(ClaimsHeader claim)
        {
            string cacheKey = "claimBookmark_" + claim.ClaimNumber;

            if (await _cacheService.Exists<string>(CacheLocation.LocalMachine, cacheKey))
            {
                string image = await _cacheService.GetCachedValue<string>(CacheLocation.LocalMachine, cacheKey);
                AddBookmarkImage = ImageSource.FromResource(image);
                AddBookmarkImage.StyleId = image;
            }
            else
            {
                AddBookmarkImage = ImageSource.FromResource("MemberMobileApp.images.bookmark_off.png");
                AddBookmarkImage.StyleId = "MemberMobileApp.images.bookmark_off.png";
            }

            // Sends a notice on every refresh, whether or not the state changed, so subscribers
            // can reload their bookmark lists.
            MessagingCenter.Send(this, "ClaimBookmarkUpdated");
        }

        /// <summary>
        /// Records a "Claims" event with one property, keyed by the action name and holding the
        /// member's product from Settings.
        /// </summary>
        private void UpdateAnalytics(string propertyName)
        {

            Dictionary<string, string> eventData = new Dictionary<string, string>()
            {
                {propertyName, Settings.MemberProduct}
            };
            Analytics.TrackEvent("Claims", eventData);
        }
    }
}
