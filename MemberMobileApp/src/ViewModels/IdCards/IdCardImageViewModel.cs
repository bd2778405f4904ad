/*
 * Loads one member's ID card front and back images, taken from the secure cache or else fetched
 * from the documents service, and turns them into two carousel items plus two streams for
 * printing. InitializeAsync sets the loading state and sizes the carousel from the main page. When
 * the navigation data is an IdCardListItem, it then calls GetIdCardAsync, which leaves the page in
 * the results, no-results or error state. The share and print commands each ask the user to
 * confirm before handing the images to platform services fetched through DependencyService. Moving
 * the carousel to index 0 or 1 updates the label under it.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.IdCards;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Share;
using MemberMobileApp.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using Syncfusion.SfCarousel.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.IdCards
{
    public class IdCardImageViewModel : ViewModelBase
    {
        private readonly IDocumentsService _documentsService;
        private readonly ICacheService _cacheService;

        /// <summary>
        /// Index of the carousel item in view: 0 is the front and 1 the back, matching the order in
        /// which GetIdCardAsync adds them.
        /// </summary>
        private int _selectedImageIndex;
        private string _errorMessage;
        private string _selectedImageLabel;


        /// <summary>
        /// ShowNoResults, ShowResults, IsError and ShowInitLoad together pick which part of the
        /// page is visible; InitializeAsync starts with only ShowInitLoad set.
        /// </summary>
        private bool _showNoResults;
        private bool _showResults;
        private bool _isError;
        private bool _showInitLoad;

        private ObservableCollection<SfCarouselItem> _carouselItems;
        /// <summary>
        /// Kept apart from the carousel images and passed to the print service; PrintIdCard does
        /// anything only when both streams are set.
        /// </summary>
        private Stream _imageStreamFront;
        private Stream _imageStreamBack;
        private double _carouselHeight;
        private double _carouselWidth;

        public IdCardImageViewModel(IDocumentsService documentsService, ICacheService cacheService)
        {
            _documentsService = documentsService;
            _cacheService = cacheService;

            // Going through the property rather than the field runs SelectedImageIndexChanged, so
            // the label reads "Front of card" from the start.
            SelectedImageIndex = 0;
            // Created once here; GetIdCardAsync adds to this collection rather than replacing it.
            CarouselItems = new ObservableCollection<SfCarouselItem>();
        }

        #region -- Public Properties --

        public int SelectedImageIndex
        {
            get => _selectedImageIndex;
            // Raises the change and recomputes the label even when the value has not changed.
            set
            {
                _selectedImageIndex = value;
                RaisePropertyChanged(() => SelectedImageIndex);
                SelectedImageIndexChanged();
            }
        }

        public string SelectedImageLabel
        {
            get => _selectedImageLabel;
            set
            {
                _selectedImageLabel = value;
                RaisePropertyChanged(() => SelectedImageLabel);
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public bool IsError
        {
            get => _isError;
            set
            {
                _isError = value;
                RaisePropertyChanged(() => IsError);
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

        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        public ObservableCollection<SfCarouselItem> CarouselItems
        {
            get => _carouselItems;
            set
            {
                _carouselItems = value;
                RaisePropertyChanged(() => CarouselItems);
            }
        }

        public Stream ImageStreamFront
        {
            get => _imageStreamFront;
            set
            {
                _imageStreamFront = value;
                RaisePropertyChanged(() => ImageStreamFront);
            }
        }

        public Stream ImageStreamBack
        {
            get => _imageStreamBack;
            set
            {
                _imageStreamBack = value;
                RaisePropertyChanged(() => ImageStreamBack);
            }
        }

        public double CarouselHeight
        {
            get => _carouselHeight;
            set
            {
                _carouselHeight = value;
                RaisePropertyChanged(() => CarouselHeight);
            }
        }

        public double CarouselWidth
        {
            get => _carouselWidth;
            set
            {
                _carouselWidth = value;
                RaisePropertyChanged(() => CarouselWidth);
            }
        }

        /// <summary>
        /// Each read of the property builds a new Command, and exceptions inside the helper are
        /// logged by its own catch.
        /// </summary>
        public ICommand ShareCommand
            => new Command(async () => await ShareIdCard());

        public ICommand PrintPdfCommand
            => new Command(async () => await PrintIdCard());
        #endregion

        #region -- Private Helpers --
        private async Task ShareIdCard()
        {
            try
            {
                bool answer = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to share your Protected Health Information? ", "Yes", "No");
                if (answer)
                {
                    UpdateAnalytics("UseshareorSaveImage");
                    var shareService = Xamarin.Forms.DependencyService.Get<IShareService>();

                    // With no carousel items, because the page is still loading or shows no card
                    // or an error, a confirmed share does nothing, though the analytics event
                    // above has already been tracked.
                    if (CarouselItems.Count > 0)
                    {
                        // Each item's content is cast to Image and its Source taken, so the array
                        // holds the front source and then the back; the cast holds for the items
                        // GetIdCardAsync adds.
                        shareService.ShareImages("ID Card", "", CarouselItems.Select(x => ((Image)x.ItemContent).Source)
                            .ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged against the signed-in member number from Settings, not the member number
                // of the card being shown.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardImageViewModel - ShareIDCard", ex);
            }
        }
        private async Task PrintIdCard()
        {
            try
            {
                // If either stream is missing, the command returns without showing the prompt.
                if (ImageStreamFront != null && ImageStreamBack != null)
                {
                    bool answer = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to print your Protected Health Information? ", "Yes", "No");
                    if (answer)
                    {
                        Xamarin.Forms.DependencyService.Get<IPrintService>().PrintImage(ImageStreamFront, ImageStreamBack, "ID_Card_Image");
                    }
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardImageViewModel - PrintIDCard", ex);
            }
        }
        public override async Task InitializeAsync(object navigationData)
        {
            ShowNoResults = false;
            ShowResults = false;
            ShowInitLoad = true;
            // Sized from the main page at the time of navigation, 35 units shorter than the page;
            // a page height of 700 gives 665.
            CarouselHeight = Application.Current.MainPage.Height - 35;
            CarouselWidth = Application.Current.MainPage.Width;

            await base.InitializeAsync(navigationData);

            // Any other navigation data leaves ShowInitLoad set, since only GetIdCardAsync clears
            // it.
            if (navigationData is IdCardListItem idCardListItem)
            {
                await GetIdCardAsync(idCardListItem.MemberNumber);
            }
        }

        private async Task GetIdCardAsync(string memberNumber)
        {
            try
            {
                // The key is built from the card's member number, not the signed-in member's; a
                // hit skips the network call.
                var cachedIdCard = await _cacheService
                    .GetCachedValue<IdCard>(CacheLocation.Secure, $"id_card_{memberNumber}");

                if (cachedIdCard is null)
                {
                    var results = await _documentsService.GetMemberIdCardPng(memberNumber, null, null, null, null);
                    // The null-conditional chain gives null for a null reply, null Errors or an
                    // empty list, so only a real service error blocks the results.
                    ErrorMessage = results?.Errors?.FirstOrDefault()?.Message;
                    // Only the first card in the results is used.
                    cachedIdCard = results?.Data?.Results?.FirstOrDefault();

                }

                // An error message wins over any card that came back with it. ErrorMessage is set
                // only on a cache miss, so a cache hit goes straight to the card check.
                if (ErrorMessage is null)
                {
                    if (cachedIdCard is not null)
                    {
                        ShowResults = true;

                        // Invalid or null base64 throws here and lands in the catch, which shows the
                        // error in place of the results.
                        byte[] frontByteArray = Convert.FromBase64String(cachedIdCard.CardFrontBinaryString);
                        byte[] backByteArray = Convert.FromBase64String(cachedIdCard.CardBackBinaryString);

                        // Each stream wraps its own copy of the bytes; the carousel sources below
                        // build a fresh stream every time the factory runs, so display never reads
                        // the print streams.
                        ImageStreamFront = new MemoryStream(frontByteArray);
                        ImageStreamBack = new MemoryStream(backByteArray);

                        // Front first and back second, so index 0 and index 1 line up with the
                        // labels in SelectedImageIndexChanged.
                        CarouselItems.Add(new SfCarouselItem
                        {
                            ItemContent = new Image { Source = ImageSource.FromStream(() => new MemoryStream(frontByteArray)) }
                        });

                        CarouselItems.Add(new SfCarouselItem
                        {
                            ItemContent = new Image { Source = ImageSource.FromStream(() => new MemoryStream(backByteArray)) }
                        });
                    }
                    else
                    {
                        // Reached when neither the cache nor the service gave a card and no error
                        // was reported.
                        ShowNoResults = true;
                    }
                }
                else
                {
                    IsError = true;
                }
                // Runs at the end of every path through the try that does not throw.
                ShowInitLoad = false;
            }
            catch (Exception ex)
            {
                // Covers failures from the cache and service calls as well as from decoding;
                // ShowNoResults is left as it was.
                IsError = true;
                ShowResults = false;
                ShowInitLoad = false;
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardImageViewModel - GetIdCardAsync", ex);
            }

        }

        /// <summary>
        /// Only indexes 0 and 1 have labels; any other index keeps the previous label.
        /// </summary>
        private void SelectedImageIndexChanged()
        {
            if (_selectedImageIndex == 0)
            {
                SelectedImageLabel = "Front of card";
            }
            else if (_selectedImageIndex == 1)
            {
                SelectedImageLabel = "Back of card";
            }
        }

        /// <summary>
        /// Always tracks an event named "IDCards" whose single property has the given name as its
        /// key and the member's product from Settings as its value.
        /// </summary>
        private void UpdateAnalytics(string propertyName)
        {
            var properties = new Dictionary<string, string>
            {
                { propertyName, Settings.MemberProduct }
            };
            Analytics.TrackEvent("IDCards", properties);
        }
        #endregion
    }
}
