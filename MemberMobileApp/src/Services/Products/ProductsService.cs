/*
 * Fetches health plan benefit details, such as deductibles, copays, maximums and coinsurance for
 * each care category, through a GraphQL request. Both public methods send the same field selection
 * from PlanDetailsQuery and differ only in the argument text placed at its {0} marker: nothing for
 * all plans, or an id filter for one plan. Each call first gets the latest access token from the
 * authentication service, then passes the URI, query and token to the request provider, which
 * returns the typed ResolveObject. Any exception is logged against the current member number and
 * becomes a null result.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Products;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using System;
using System.Threading.Tasks;
using MemberMobileApp.Models.GraphQL;
using Newtonsoft.Json;

namespace MemberMobileApp.Services.Products
{
    public class ProductsService : IProductsService
    {
        private readonly IRequestProvider _requestProvider;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Read once, when the service is constructed, so a later change to the configured path
        /// does not affect an existing instance.
        /// </summary>
        private readonly string _uri = GlobalSettings.ProductsApiConfig.ApiPath;

        public ProductsService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        /// <summary>
        /// Can be replaced after construction; both catch blocks read it at the moment of failure,
        /// so a replaced logger receives later errors.
        /// </summary>
        public ILogging LoggingService
        {
            get;
            set;
        }

        /// <summary>
        /// The {0} right after getPlanDetails is where the argument list goes, and the Results
        /// alias names the field that holds the plan data in the response.
        /// </summary>
        private const string PlanDetailsQuery = @"{
            Results: getPlanDetails{0} {
					planCode
    				inNetDeductibleSingle
    				inNetDeductibleFamily
    				outNetDeductibleSingle
    				outNetDeductibleFamily
                    inpatientCopay
                    inpatientMax
                    inpatientCoinsurance                  
                    sameDayCopay
                    sameDayMax
                    sameDayCoinsurance                    
                    primaryCareCopay
                    primaryCareMax
                    primaryCareCoinsurance                
                    urgentCareCopay
                    urgentCareMax
                    urgentCareCoinsurance                 
                    emergencyCopay
                    emergencyMax
                    emergencyCoinsurance            
                    mentalCopay
                    mentalMax
                    mentalCoinsurance          
                    substanceCopay
                    substanceMax
                    substanceCoinsurance   
                    specialtyCopay
                    specialtyMax
                    specialtyCoinsurance
                    tier1InPatientCopay
                    tier1InPatientCoinsurance  
                    tier1PrimaryCareCopay
                    tier1PrimaryCareCoinsurance
                    tier1SameDaySurgeryCopay
                    tier1SameDaySurgeryCoinsurance     
                    tier1SpecialtyCopay
                    tier1SpecialtyCoinsurance            
                    tier1UrgentCareCopay
                    tier1UrgentCareCoinsurance           
                    tier1ErCopay
                    tier1ErCoinsurance               
                    tier1AlcoholDrugCopay
                    tier1AlcoholDrugCoinsurance
                    tier1MentalHealthCopay
                    tier1MentalHealthCoinsurance         
                    erNonEmergencyInNetCopay
                    erNonEmergencyInNetCoinsurance
                }
            }";

        /// <summary>
        /// The plan details of every plan. Returns null on any error.
        /// </summary>
        public async Task<ResolveObject<PlanDetail>> GetPlans()
        {
            try
            {
                var accessToken = await _authenticationService.GetLatestAccessToken();
                // Filling the marker with an empty string sends getPlanDetails with no arguments
                // at all.
                return await _requestProvider.ProcessRequestAsyncGraphQL<PlanDetail>(_uri, PlanDetailsQuery.FormatForGraphQL(""), "", accessToken, null);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProductsService - GetPlans", ex);
                return null;
            }
        }

        public async Task<ResolveObject<PlanDetail>> GetPlanDetail(string id)
        {
            try
            {
                var query = PlanDetailsQuery;
                // Serializing the id as JSON produces a quoted and escaped string literal, so the
                // id abc becomes (id:"abc") and a quote inside the id cannot end the literal
                // early. A null id is sent as (id:"").
                query = query.FormatForGraphQL("(id:" + JsonConvert.SerializeObject(id ?? string.Empty) + ")");
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<PlanDetail>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // Handled the same way as in GetPlans, with its own label so that log entries show
                // which request failed.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProductsService - GetPlanDetail", ex);      
                return null;
            }
        }
    }
}
