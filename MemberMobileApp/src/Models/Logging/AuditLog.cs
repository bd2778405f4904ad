/*
 * Holds one audit entry: log, client and user ids, client name, page URL, description and a
 * nullable LogDate.
 */
using System;

namespace MemberMobileApp.Models.Logging
{
    public class AuditLog
    {
        public string LogId { get; set; }
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string UserId { get; set; }
        public string PageUrl { get; set; }
        public string Description { get; set; }
        public DateTime? LogDate { get; set; }
    }
}
