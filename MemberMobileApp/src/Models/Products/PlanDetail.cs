/*
 * Holds one plan's cost-sharing figures, keyed by PlanCode. These cover in- and out-of-network
 * single and family deductibles, a copay, maximum and coinsurance for each service category, a
 * Tier1 copay and coinsurance set, and in-network non-emergency ER values. Every amount is a
 * nullable decimal, so an absent figure stays null rather than reading as zero.
 */
using MemberMobileApp.ViewModels.Base;

namespace MemberMobileApp.Models.Products
{
    /// <summary>
    /// Derives from ViewModelBase, yet its members are plain auto-properties whose setters only
    /// store the value.
    /// </summary>
    public class PlanDetail : ViewModelBase
    {
        public string PlanCode { get; set; }
        /// <summary>
        /// The four deductible fields are split by network (In or Out) and by coverage (Single or
        /// Family).
        /// </summary>
        public decimal? InNetDeductibleSingle { get; set; }
        public decimal? InNetDeductibleFamily { get; set; }
        public decimal? OutNetDeductibleSingle { get; set; }
        public decimal? OutNetDeductibleFamily { get; set; }
        /// <summary>
        /// Each category from here through Specialty comes as a Copay, Max and Coinsurance triple;
        /// the Tier1 group below has no Max fields.
        /// </summary>
        public decimal? InpatientCopay { get; set; }
        public decimal? InpatientMax { get; set; }
        public decimal? InpatientCoinsurance { get; set; }
        public decimal? SameDayCopay { get; set; }
        public decimal? SameDayMax { get; set; }
        public decimal? SameDayCoinsurance { get; set; }
        public decimal? PrimaryCareCopay { get; set; }
        public decimal? PrimaryCareMax { get; set; }
        public decimal? PrimaryCareCoinsurance { get; set; }
        public decimal? UrgentCareCopay { get; set; }
        public decimal? UrgentCareMax { get; set; }
        public decimal? UrgentCareCoinsurance { get; set; }
        public decimal? EmergencyCopay { get; set; }
        public decimal? EmergencyMax { get; set; }
        public decimal? EmergencyCoinsurance { get; set; }
        public decimal? MentalCopay { get; set; }
        public decimal? MentalMax { get; set; }
        public decimal? MentalCoinsurance { get; set; }
        public decimal? SubstanceCopay { get; set; }
        public decimal? SubstanceMax { get; set; }
        public decimal? SubstanceCoinsurance { get; set; }
        public decimal? SpecialtyCopay { get; set; }
        public decimal? SpecialtyMax { get; set; }
        public decimal? SpecialtyCoinsurance { get; set; }
        public decimal? Tier1InPatientCopay { get; set; }
        public decimal? Tier1InPatientCoinsurance { get; set; }
        public decimal? Tier1PrimaryCareCopay { get; set; }
        public decimal? Tier1PrimaryCareCoinsurance { get; set; }
        public decimal? Tier1SameDaySurgeryCopay { get; set; }
        public decimal? Tier1SameDaySurgeryCoinsurance { get; set; }
        public decimal? Tier1SpecialtyCopay { get; set; }
        public decimal? Tier1SpecialtyCoinsurance { get; set; }
        public decimal? Tier1UrgentCareCopay { get; set; }
        public decimal? Tier1UrgentCareCoinsurance { get; set; }
        public decimal? Tier1ErCopay { get; set; }
        public decimal? Tier1ErCoinsurance { get; set; }
        public decimal? Tier1MentalHealthCopay { get; set; }
        public decimal? Tier1MentalHealthCoinsurance { get; set; }
        public decimal? Tier1AlcoholDrugCopay { get; set; }
        public decimal? Tier1AlcoholDrugCoinsurance { get; set; }
        /// <summary>
        /// Only in-network values exist for non-emergency ER use; there is no out-of-network pair.
        /// </summary>
        public decimal? ErNonEmergencyInNetCopay { get; set; }
        public decimal? ErNonEmergencyInNetCoinsurance { get; set; }
    }
}
