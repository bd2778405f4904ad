/*
 * Holds an ApiPath and ApiScope string pair, nothing more.
 */
namespace MemberMobileApp.Models.Configuration
{
    public class ApiConfig
    {
        public string ApiPath { get; set; }
        public string ApiScope { get; set; }
    }
}
