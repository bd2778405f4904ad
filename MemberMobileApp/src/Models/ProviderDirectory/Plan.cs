/*
 * Wraps one plan name string within the provider directory models.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class Plan
    {
        public string PlanName { get; set; }
    }
}
