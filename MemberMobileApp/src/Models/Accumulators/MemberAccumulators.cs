/*
 * Holds one member's accumulator figures for a benefit package as a plain data object with no
 * behavior. The nullable decimals come in groups of three, a Max, a Met and a Remaining value, for
 * each mix of InNetwork or OutNetwork, Ind or Fam, and plain or OOP. The class never computes or
 * checks Remaining against Max and Met; each figure is only what was assigned.
 */
namespace MemberMobileApp.Models.Accumulators
{
    public class MemberAccumulators
    {
        public string MemberNumber { get; set; }

        public string BenefitPackageCode { get; set; }

        /// <summary>
        /// Each decimal? here starts as null, which stays distinct from a zero amount.
        /// </summary>
        public decimal? InNetworkIndMaxDeductible { get; set; }
        public decimal? InNetworkIndMetDeductible { get; set; }
        public decimal? InNetworkIndRemaining { get; set; }
        public decimal? InNetworkFamMaxDeductible { get; set; }
        public decimal? InNetworkFamMetDeductible { get; set; }
        public decimal? InNetworkFamRemaining { get; set; }
        public decimal? OutNetworkIndMaxDeductible { get; set; }
        public decimal? OutNetworkIndMetDeductible { get; set; }
        public decimal? OutNetworkIndRemaining { get; set; }
        public decimal? OutNetworkFamMaxDeductible { get; set; }
        public decimal? OutNetworkFamMetDeductible { get; set; }
        public decimal? OutNetworkFamRemaining { get; set; }
        
        /// <summary>
        /// The OOP block repeats the twelve-property layout of the block above, with OOP added to
        /// each name.
        /// </summary>
        public decimal? InNetworkOOPIndMaxDeductible { get; set; }
        public decimal? InNetworkOOPIndMetDeductible { get; set; }
        public decimal? InNetworkOOPIndRemaining { get; set; }
        public decimal? InNetworkOOPFamMaxDeductible { get; set; }
        public decimal? InNetworkOOPFamMetDeductible { get; set; }
        public decimal? InNetworkOOPFamRemaining { get; set; }
        public decimal? OutNetworkOOPIndMaxDeductible { get; set; }
        public decimal? OutNetworkOOPIndMetDeductible { get; set; }
        public decimal? OutNetworkOOPIndRemaining { get; set; }
        public decimal? OutNetworkOOPFamMaxDeductible { get; set; }
        public decimal? OutNetworkOOPFamMetDeductible { get; set; }
        public decimal? OutNetworkOOPFamRemaining { get; set; }
        /// <summary>
        /// The year is a separate nullable value; nothing here ties it to the amounts.
        /// </summary>
        public int? AccumulatorYear { get; set; }
    }
}
