/*
 * Wraps a single Status string property with no behavior.
 */
namespace MemberMobileApp.Models.Claims
{
    public class StatusOptions
    {
        public string Status { get; set; }
    }
}
