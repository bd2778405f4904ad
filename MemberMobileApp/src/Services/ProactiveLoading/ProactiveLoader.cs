/*
 * Preloads member data into the cache and the shared static Settings before the screens that need
 * it, and broadcasts a MessagingCenter message when each load ends. Each public load method sets
 * loading and loaded flags, calls one or more services, and logs any exception through
 * LoggingService instead of throwing. Each then sends its completion message from a finally block,
 * so listeners hear back whether the load succeeded or failed. After login, member details become
 * a cached WelcomeMessage plus saved address strings. ID cards are cached as a list and one entry
 * per card, refetched only when a card's DateAdded changes.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Documents;
using MemberMobileApp.Services.IdCards;
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.ProviderDirectory;
using Xamarin.Forms;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Models.Coverage;
using System.Net.Http;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Services.ProactiveLoading
{
    public class ProactiveLoader : IProactiveLoader
    {
        private readonly ICacheService _cacheService;
        private readonly IAuthenticationService _authenticationService;
        private readonly IProviderDirectoryService _providerDirectoryService;
        private readonly ICoverageService _coverageService;
        private readonly IUserSettingsService _userSettingsService;
        private readonly IIdCardsService _idCardsService;
        private readonly IDocumentsService _documentsService;

        /// <summary>
        /// Stores each dependency once; the logger goes to the public settable LoggingService
        /// property rather than a readonly field, so it can be replaced after construction.
        /// </summary>
        public ProactiveLoader(ICacheService cacheService,
                               ILogging loggingService,
                               IAuthenticationService authenticationService,
                               IProviderDirectoryService providerDirectoryService,
                               ICoverageService coverageService,
                               IUserSettingsService userSettingsService,
                               IIdCardsService idCardsService,
                               IDocumentsService documentsService)
        {
            _cacheService = cacheService;
            _authenticationService = authenticationService;
            _providerDirectoryService = providerDirectoryService;
            _coverageService = coverageService;
            _userSettingsService = userSettingsService;

            _idCardsService = idCardsService;
            _documentsService = documentsService;

            LoggingService = loggingService;
        }

        public ILogging LoggingService { get; set; }

        /// <summary>
        /// Clears all four loading flags so a later load starts from a not-loaded state; the 10 ms
        /// delay gives the method a real await point.
        /// </summary>
        public async Task ResetSettings()
        {
            Settings.IsUserInfoLoading = false;
            Settings.IsUserInfoLoadComplete = false;

            Settings.IsProviderDirectoryAdvancedLoaded = false;
            Settings.IsProviderDirectoryAdvancedLoading = false;
            await Task.Delay(10);
        }

        public async Task ClearCache()
        {
            // Only the LocalMachine location is passed here, while every value this class writes
            // goes to CacheLocation.Secure.
            await _cacheService.DeleteAll(CacheLocation.LocalMachine);
        }

        public async Task LoadAppStartData()
        {
            try
            {
                // The loading flag is set and cleared with nothing in between, so the lasting
                // effects are the completion flag and the message.
                Settings.IsUserInfoLoading = true;

                Settings.IsUserInfoLoading = false;

                Settings.IsUserInfoLoadComplete = true;
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, nameof(ProactiveLoader) + " - " + nameof(LoadAppStartData), ex);
            }
            finally
            {
                // Sent even when the try block failed, so subscribers must read
                // IsUserInfoLoadComplete to tell success from failure.
                MessagingCenter.Send(this, "UserInfoLoadComplete");
            }
        }

        public async Task LoadAfterSuccessfulLogin()
        {
            try
            {
                Settings.IsUserInfoLoading = true;

                // LoadWelcomeMessage catches its own exceptions, so IsUserInfoLoadComplete still
                // becomes true when the welcome data could not be fetched.
                await LoadWelcomeMessage();

                Settings.IsUserInfoLoading = false;
                Settings.IsUserInfoLoadComplete = true;
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, nameof(ProactiveLoader) + " - " + nameof(LoadAfterSuccessfulLogin), ex);
            }
            finally
            {
                MessagingCenter.Send(this, "AfterSuccessfulLoginComplete");
            }
        }

        private async Task LoadWelcomeMessage()
        {
            try
            {
                var welcomeMessage = await _cacheService.GetCachedValue<WelcomeMessage>(CacheLocation.Secure, "WelcomeMessage");

                // A hit counts only if the cached entry belongs to the current member; another
                // member signing in on the same device forces a refetch. A hit also skips the
                // address save below.
                if (welcomeMessage == null || welcomeMessage.MemberNumber != Settings.MemberNumber)
                {
                    var memberResult = await _coverageService.GetMemberDetails(Settings.MemberNumber);

                    // On 503, 408 or 500 nothing is cached, so the next login tries again.
                    if (memberResult?.HttpStatusCode == System.Net.HttpStatusCode.ServiceUnavailable ||
                        memberResult?.HttpStatusCode == System.Net.HttpStatusCode.RequestTimeout ||
                        memberResult?.HttpStatusCode == System.Net.HttpStatusCode.InternalServerError)
                    {
                        return;
                    }

                    // If no result matches the signed-in member, member is null and the cached
                    // model gets a null MemberNumber, so the cache check above misses again next
                    // time.
                    var member = memberResult.Data.Results?.FirstOrDefault(x => x.MemberNumber == Settings.MemberNumber);

                    var providerName = string.Empty;

                    if (member?.Contracts != null)
                    {
                        foreach (var contract in member.Contracts)
                        {
                            // Only contracts whose ExpirationDate is the literal "Current" count;
                            // if several match, the last one sets both MemberProduct and the PCP
                            // text.
                            if (contract.ExpirationDate == "Current")
                            {
                                Settings.MemberProduct = contract.ProductType;

                                // The test ignores case and outer spaces, so "Non Designated
                                // Provider" leaves providerName empty. A name such as "Example
                                // Clinic" gives "Your PCP is Example Clinic".
                                if (!contract.ProviderName.ToUpper().Trim().Contains("NON DESIGNATED"))
                                {
                                    providerName = "Your PCP is " + contract.ProviderName;
                                }
                            }
                        }
                    }

                    var welcomeMessageModel = new WelcomeMessage
                    {
                        MemberNumber = member?.MemberNumber,
                        FirstName = member?.FirstName.ToProper(),
                        Pcp = providerName
                    };

                    await _cacheService.SetCachedValue(CacheLocation.Secure, "WelcomeMessage", welcomeMessageModel);

                    // May receive a null member; the address method reads every field through
                    // null-conditional access.
                    await GetAndSaveMemberAddressAsync(member);
                }
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProactiveLoader) + " - " + nameof(LoadWelcomeMessage), ex);
            }
        }

        public async Task LoadIdCards()
        {
            try
            {
                var idCardsResults = await _idCardsService.GetAvailableCardsAsync(Settings.MemberNumber);

                // cardList is null when the call or its Data came back null, and then nothing is
                // cached.
                var cardList = idCardsResults?.Data?.Results.GetLatestOnly();

                if (cardList != null)
                {
                    // The list is keyed by the signed-in member, while each card below is keyed by
                    // its own member number.
                    await _cacheService.SetCachedValue(CacheLocation.Secure, $"id_card_list_{Settings.MemberNumber}", cardList);

                    foreach (var listItem in cardList)
                    {
                        var cachedIdCard = await _cacheService.GetCachedValue<IdCard>(CacheLocation.Secure, $"id_card_{listItem.MemberNumber}");

                        // An unchanged DateAdded means the cached image is current, so no document
                        // request is made.
                        if (cachedIdCard != null && cachedIdCard.DateAdded == listItem.DateAdded)
                        {
                            continue;
                        }

                        var newIdCardResult = await _documentsService.GetMemberIdCardPng(listItem.MemberNumber);
                        var errorMessage = newIdCardResult?.Errors?.FirstOrDefault()?.Message;

                        // An error skips only this card and leaves any older cached image in
                        // place; the loop goes on with the rest.
                        if (errorMessage != null)
                        {
                            continue;
                        }

                        var newIdCard = newIdCardResult?.Data?.Results?.FirstOrDefault();

                        if (newIdCard is null)
                        {
                            continue;
                        }

                        // Copies the list's identity and date onto the fetched card so the
                        // DateAdded check above can match on the next run.
                        newIdCard.MemberNumber = listItem.MemberNumber;
                        newIdCard.DateAdded = listItem.DateAdded;

                        await _cacheService.SetCachedValue(CacheLocation.Secure, $"id_card_{listItem.MemberNumber}", newIdCard);
                    }
                }
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProactiveLoader) + " - " + nameof(LoadIdCards), ex);
            }
            finally
            {
                // Sent on every outcome, including an exception or an empty list.
                MessagingCenter.Send(this, "IdCardsLoadComplete");
            }
        }


        private async Task GetAndSaveMemberAddressAsync(MemberDetail subscriber)
        {
            try
            {
                // Null parts concatenate as empty strings: "1 Main St", null, "Springfield", "IL",
                // "62701" gives "1 Main St , Springfield IL 62701". A null subscriber yields only
                // the separators.
                var homeMailingAddress = subscriber?.SubAddress1?.Trim() + " " + subscriber?.SubAddress2?.Trim() + ", " + subscriber?.SubCity?.Trim() + " " + subscriber?.SubState?.Trim() + " " + subscriber?.SubZipCode?.Trim();
                // Same fields gives "Springfield, IL 62701".
                var memberCityStateZipAddress = subscriber?.SubCity?.Trim() + ", " + subscriber?.SubState?.Trim() + " " + subscriber?.SubZipCode?.Trim();
                await _userSettingsService.SetUserHomeAddressAsync(homeMailingAddress);
                await _userSettingsService.SetUserCityStateZipAddressAsync(memberCityStateZipAddress);
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProactiveLoader) + " - " + nameof(GetAndSaveMemberAddressAsync), ex);
            }
        }

        public async Task LoadProviderDirectoryAdvancedSearchValuesAsync()
        {
            try
            {
                Settings.IsProviderDirectoryAdvancedLoading = true;

                // The returned value is not used here.
                await _providerDirectoryService.GetAllSearchParameters();

                Settings.IsProviderDirectoryAdvancedLoading = false;

                // Only reached when the call did not throw; after a failure the loading flag stays
                // true and the loaded flag stays false.
                Settings.IsProviderDirectoryAdvancedLoaded = true;
            }
            catch (System.Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, nameof(ProactiveLoader) + " - " + nameof(LoadProviderDirectoryAdvancedSearchValuesAsync), ex);
            }
            finally
            {
                // Sent whether or not the search values loaded, so listeners should check
                // IsProviderDirectoryAdvancedLoaded.
                MessagingCenter.Send(this, "ProviderDirectoryLoadCompleted");
            }
        }
    }
}
