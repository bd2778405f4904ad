/*
 * Serves member details and HIPAA access contexts from two static sample members of one family,
 * after a short delay. Both methods decide visibility by whether a member number equals its
 * subscriber number: the subscriber sees every member under that subscriber, while anyone else
 * sees only themselves. The sample list is built once and shared, and the Results returned here
 * are read from that same list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.GraphQL;

namespace MemberMobileApp.Services.Coverage
{
    /// <summary>
    /// Test double for ICoverageService that answers from the fixed in-memory sample set below
    /// instead of a remote call.
    /// </summary>
    public class MockCoverageService : ICoverageService
    {
        /// <summary>
        /// "0012345600" is the subscriber and sees the whole family; "0012345602" is a dependant and
        /// sees only itself. An unknown member number gives an empty Results sequence.
        /// </summary>
        public async Task<ResolveObject<MemberDetail>> GetMemberDetails(string memberNumber)
        {
            await Task.Delay(100);

            // Finds the requesting member first. When none matches, member is null and the filter
            // below rejects every entry.
            var member = MockMemberDetails.Data.Results.FirstOrDefault(m => m.MemberNumber == memberNumber);
            // Results is a deferred Where over the shared list, evaluated each time it is
            // enumerated. An entry is kept if it is the member itself, or if the member is its own
            // subscriber and the entry shares that subscriber. For example, "0012345600" yields
            // both samples, while "0012345602" yields only itself.
            return new ResolveObject<MemberDetail>()
            {
                Data = new ResolveDataCollection<MemberDetail>()
                {
                    Results = MockMemberDetails.Data.Results.Where(m => member != null
                        && (m.MemberNumber == memberNumber || member.MemberNumber == member.SubscriberNumber && m.SubscriberNumber == member.SubscriberNumber))
                }
            };
        }

        public async Task<ResolveObject<MemberHipaaContext>> GetMemberHipaaContext(string memberNumber, string subscriberNumber)
        {
            await Task.Delay(100);

            // Subscriber status comes only from comparing the two arguments; the sample list is
            // not consulted.
            var isSubscriber = memberNumber == subscriberNumber;
            return new ResolveObject<MemberHipaaContext>()
            {
                Data = new ResolveDataCollection<MemberHipaaContext>()
                {
                    Results = new List<MemberHipaaContext>()
                    {
                        new MemberHipaaContext()
                        {
                            // For a subscriber, the access list is every sample member number
                            // under that subscriber, so "0012345600" gets both numbers. Anyone
                            // else gets a list holding only their own number, even when that
                            // number is not among the samples.
                            IsSubscriber = isSubscriber,
                            AccessToMemberNumbers = isSubscriber
                                ? MockMemberDetails.Data.Results.Where(m => m.SubscriberNumber == subscriberNumber).Select(m => m.MemberNumber).ToList()
                                : new List<string> { memberNumber },
                            PolicyStatement = "Protected health information is shown only to the members allowed to see it."
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Shared sample data built once per process; each member holds its current contract
        /// (expiration "Current") and an older one.
        /// </summary>
        public static ResolveObject<MemberDetail> MockMemberDetails { get; } = new ResolveObject<MemberDetail>()
        {
            Data = new ResolveDataCollection<MemberDetail>()
            {
                Results = new List<MemberDetail>()
                {
                    Member("0012345600", "JOHN", "A", "DOE", "Subscriber", "03/14/1975", "SMITH, JANE", "H530", "BS2J"),
                    Member("0012345602", "JUNIOR", "B", "DOE", "Child", "07/02/2008", "NON DESIGNATED", "P13O", "H331")
                }
            }
        };

        /// <summary>
        /// Every member built here gets SubscriberNumber "0012345600", so all samples form one
        /// family headed by that number. Name is composed as first, middle initial, last, and
        /// NameLFMT as last, comma, first, middle initial. The two contracts differ only in product
        /// code and dates, and each product name is "PPO " followed by its code.
        /// </summary>
        private static MemberDetail Member(string memberNumber, string firstName, string mi, string lastName, string relationship, string dob,
            string providerName, string currentProduct, string formerProduct)
        {
            return new MemberDetail()
            {
                MemberNumber = memberNumber,
                SubscriberNumber = "0012345600",
                FirstName = firstName,
                MI = mi,
                LastName = lastName,
                Name = $"{firstName} {mi} {lastName}",
                NameLFMT = $"{lastName}, {firstName} {mi}",
                Relationship = relationship,
                DOB = dob,
                HIPAANotified = true,
                SubAddress1 = "123 Main St",
                SubCity = "Reno",
                SubState = "NV",
                SubZipCode = "89501",
                Contracts = new List<MemberContract>()
                {
                    new MemberContract()
                    {
                        MemberNumber = memberNumber, SubscriberNumber = "0012345600", Relationship = relationship, ProviderName = providerName,
                        ProductCode = currentProduct, ProductType = "PPO", ProductName = "PPO " + currentProduct, DirectoryName = "PPO",
                        EffectiveDate = "01/01/2018", ExpirationDate = "Current"
                    },
                    new MemberContract()
                    {
                        MemberNumber = memberNumber, SubscriberNumber = "0012345600", Relationship = relationship, ProviderName = providerName,
                        ProductCode = formerProduct, ProductType = "PPO", ProductName = "PPO " + formerProduct, DirectoryName = "PPO",
                        EffectiveDate = "01/01/2017", ExpirationDate = "12/31/2017"
                    }
                }
            };
        }
    }
}
