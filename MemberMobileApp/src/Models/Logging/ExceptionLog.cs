/*
 * Holds one exception record: log, client and user ids, client name, and the exception's URL,
 * message, type and source, all as strings. Only these strings and a nullable LogDate are stored,
 * so no exception object is kept.
 */
using System;

namespace MemberMobileApp.Models.Logging
{
    public class ExceptionLog
    {
        public string LogId { get; set; }
        public string ClientId { get; set; }
        public string ClientName { get; set; }
        public string UserId { get; set; }
        public string ExceptionUrl { get; set; }
        public string ExceptionMsg { get; set; }
        public string ExceptionType { get; set; }
        public string ExceptionSource { get; set; }
        public DateTime? LogDate { get; set; }
    }
}
