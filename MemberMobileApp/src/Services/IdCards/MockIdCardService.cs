/*
 * Answers ID card queries from the static MockIdCards list after a 100 ms delay, with no network
 * call. GetAvailableCardsAsync filters that list by member number, and Card gives every entry the
 * same benefit package and group number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Services.IdCards
{
    /// <summary>
    /// Test double for IIdCardsService that answers from the fixed in-memory sample set below
    /// instead of a remote call.
    /// </summary>
    public class MockIdCardService : IIdCardsService
    {
        /// <summary>
        /// The family's cards; "0012345602" has two, of which the app keeps the later.
        /// </summary>
        public async Task<ResolveObject<IdCardListItem>> GetAvailableCardsAsync(string memberNumber)
        {
            // Task.Delay makes the method yield, so callers continue asynchronously, as they would
            // after a real request.
            await Task.Delay(100);

            // Results is a deferred Where, evaluated when enumerated against the list as it is at
            // that time. "0012345600" gets all three cards, "0012345602" gets cards 2 and 3, and
            // any other number, or null, gets none.
            return new ResolveObject<IdCardListItem>()
            {
                Data = new ResolveDataCollection<IdCardListItem>()
                {
                    Results = MockIdCards.Where(c => memberNumber == "0012345600" || c.MemberNumber == memberNumber)
                }
            };
        }

        public static List<IdCardListItem> MockIdCards { get; } = new List<IdCardListItem>()
        {
            Card("1", "0012345600", "JOHN A DOE", 1, new DateTime(1975, 3, 14), new DateTime(2018, 1, 2)),
            Card("2", "0012345602", "JUNIOR B DOE", 3, new DateTime(2008, 7, 2), new DateTime(2017, 1, 3)),
            Card("3", "0012345602", "JUNIOR B DOE", 3, new DateTime(2008, 7, 2), new DateTime(2018, 1, 2))
        };

        /// <summary>
        /// EffectiveDate is January 1 of the dateAdded year, so card 2 becomes effective a year
        /// earlier than cards 1 and 3.
        /// </summary>
        private static IdCardListItem Card(string id, string memberNumber, string memberName, int relationshipCode, DateTime dob, DateTime dateAdded)
        {
            return new IdCardListItem()
            {
                Id = id,
                MemberNumber = memberNumber,
                MemberName = memberName,
                BenefitPackage = "H530",
                GroupNumber = "G1001",
                EffectiveDate = new DateTime(dateAdded.Year, 1, 1),
                RelationshipCode = relationshipCode,
                Dob = dob,
                DateAdded = dateAdded
            };
        }
    }
}
