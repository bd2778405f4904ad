/*
 * Provides a static sample ID card result for member "0012345600" from the mock coverage data,
 * built once per process as part of the mock documents service.
 */
using System;
using System.Collections.Generic;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Services.Documents
{
    public partial class MockDocumentsService
    {
        /// <summary>
        /// One sample card; both faces are a small blank PNG in base64.
        /// </summary>
        public static ResolveObject<IdCard> MockIdCard { get; } = new ResolveObject<IdCard>()
        {
            Data = new ResolveDataCollection<IdCard>()
            {
                Results = new List<IdCard>()
                {
                    new IdCard()
                    {
                        // The member number and benefit package match the subscriber and its
                        // current product code in the mock coverage data.
                        Id = "1",
                        MemberNumber = "0012345600",
                        MemberName = "JOHN A DOE",
                        BenefitPackage = "H530",
                        GroupNumber = "G1001",
                        EffectiveDate = new DateTime(2018, 1, 1),
                        RelationshipCode = 1,
                        Dob = new DateTime(1975, 3, 14),
                        DateAdded = new DateTime(2018, 1, 2),
                        CardFrontBinaryString = BlankPng,
                        CardBackBinaryString = BlankPng
                    }
                }
            }
        };

        /// <summary>
        /// Because this is a const it is substituted at compile time, so declaring it after
        /// MockIdCard is harmless. A static readonly field placed here would still be null while
        /// MockIdCard's initializer runs.
        /// </summary>
        private const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAFCAIAAAD38zoCAAAAD0lEQVR42mP4jwMw0EECADDkd4lSoLQnAAAAAElFTkSuQmCC";
    }
}
