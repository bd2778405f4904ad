/*
 * Shows a PDF on screen from navigation data and lets the user print or share it after a
 * confirmation prompt. InitializeAsync accepts raw bytes, a referral header or a product document.
 * For the last two it fetches the PDF as a dash-separated hex string from the documents service,
 * decodes it to bytes and sets a file name. LoadDocument wraps the bytes in a MemoryStream exposed
 * through DocumentStream, or raises ShowNoResults when no bytes were obtained. Print and share
 * reuse that stream and file name, and skip their prompt while the stream is null.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.Documents;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Logging;
using MemberMobileApp.Models.Referrals;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.Printing;
using MemberMobileApp.Services.Share;
using MemberMobileApp.ViewModels.Base;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Documents
{
    public class ShowDocumentViewModel : ViewModelBase
    {
        private readonly IDocumentsService _documentsService;
        private readonly ICacheService _cacheService;

        private Stream _documentStream;
        /// <summary>
        /// Starts true so the loading indicator shows until InitializeAsync clears it in its
        /// finally block.
        /// </summary>
        private bool _showInitLoad = true;
        private object _navigationData;
        private bool _showNoResults;
        private string _documentName;

        /// <summary>
        /// Each read of these properties builds a new Command; the print handler is not awaited, so
        /// its async void method catches its own exceptions.
        /// </summary>
        public ICommand PrintPDFCommand => new Command(() =>
        {
            PrintPDFAsync();
        });
        public ICommand SharePDFCommand => new Command(async () =>
        {
            await SharePDFAsync();
        });

        public ShowDocumentViewModel(IDocumentsService documentsService, ICacheService cacheService)
        {
            _documentsService = documentsService;
            _cacheService = cacheService;
            Title = "Document Details";
        }

        public Stream DocumentStream
        {
            get => _documentStream;
            set
            {
                _documentStream = value;
                RaisePropertyChanged(() => DocumentStream);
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

        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                ShowNoResults = false;
                _navigationData = navigationData;
                // Non-null only when the caller passed the PDF bytes directly; for a referral or
                // product document it starts as null and is set only if the service returns a
                // string.
                byte[] docBinary = navigationData as byte[];

                // Referral letters are fetched only when Clarity is set and the LetterID does not
                // contain "-E"; any other referral leaves docBinary null, so the no-results view
                // is shown.
                if (navigationData is ReferralHeader referralHeader && referralHeader.Clarity && !referralHeader.LetterID.Contains("-E"))
                {
                    ResolveObject<DocumentResponse> results = await _documentsService.GetReferralLetter(referralHeader.MemberNumber, referralHeader.LetterID);
                    if (results?.Data?.Results?.FirstOrDefault()?.PDFBinaryString is string value)
                    {
                        // Each dash-separated token is parsed as one hex byte, so "0A-FF" becomes
                        // {10, 255}; a malformed token throws FormatException, which the outer
                        // catch logs, skipping LoadDocument.
                        docBinary = value.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
                    }
                    // Gives a file name such as "<LetterID>-<MemberLastName>.pdf" for print and
                    // share.
                    _documentName = $"{referralHeader.LetterID}-{referralHeader.MemberLastName}.pdf";
                }

                if (navigationData is ProductDocument productDocument)
                {
                    ResolveObject<DocumentResponse> results = await _documentsService.GetProductDocumentDataByIdAsync(productDocument.DocumentMapId);
                    if (results?.Data?.Results?.FirstOrDefault()?.PDFBinaryString is string value)
                    {
                        docBinary = value.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
                    }
                    _documentName = productDocument.DocumentName;
                }

                // base.InitializeAsync runs only after loading succeeds; an exception anywhere
                // above skips it and goes to the log.
                await LoadDocument(docBinary);
                await base.InitializeAsync(navigationData);
            }
            catch (Exception e)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ShowDocumentViewModel - InitializeAsync - Document details", e);
            }
            finally
            {
                // Runs on success and failure alike, so the loading indicator never stays visible.
                ShowInitLoad = false;
            }
        }

        private async Task LoadDocument(byte[] docBinary)
        {
            try
            {
                // Null means neither the caller nor a service lookup supplied bytes.
                if (docBinary == null) { ShowNoResults = true; return; }
                DocumentStream = new MemoryStream(docBinary);
            }
            catch (Exception e)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ShowDocumentViewModel - LoadDocument", e);
            }
        }

        private async void PrintPDFAsync()
        {
            try
            {
                if (_documentStream != null)
                {
                    // Nothing is printed unless the user confirms the health-information warning.
                    bool answer = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to print your Protected Health Information? ", "Yes", "No");

                    if (answer)
                    {
                        // The platform print service is resolved at call time and given the same
                        // stream the viewer displays.
                        DependencyService.Get<IPrintService>().Print(_documentStream, _documentName);
                    }
                }
            }
            catch (Exception e)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ShowDocumentViewModel - PrintPDF", e);
            }
        }

        private async Task SharePDFAsync()
        {
            try
            {
                if (_documentStream != null)
                {
                    bool answer = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to share your Protected Health Information? ", "Yes", "No");

                    if (answer)
                    {
                        // The document name is passed as both the first and third argument, with
                        // an empty string between them.
                        DependencyService.Get<IShareService>().ShareFile(_documentName, "", _documentName, _documentStream);
                    }
                }
            }
            catch (Exception e)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ShowDocumentViewModel - SharePDF", e);
            }
        }
    }
}
