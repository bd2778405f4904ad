/*
 * Holds one claim's summary: number, status, member and provider fields, plus an amount and
 * service date that stay null when not assigned. It also carries a ShowPayAmountDue flag and a
 * Xamarin.Forms ImageSource, so this model depends on Xamarin.Forms.
 */
using System;
using Xamarin.Forms;

namespace MemberMobileApp.Models.Claims
{
    public class ClaimsHeader
    {
        public string ClaimNumber { get; set; }
        public string ClaimStatus { get; set; }
        public string MemberNumber { get; set; }
        public string MemberName { get; set; }
        public decimal? TotalPatientResponsibility { get; set; }
        public DateTime? DateOfService { get; set; }
        public string ProviderName { get; set; }
        public bool ShowPayAmountDue { get; set; }
        public ImageSource AddBookmarkImage { get; set; }
    }
}
