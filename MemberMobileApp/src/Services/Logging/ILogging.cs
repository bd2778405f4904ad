/*
 * Asynchronous audit and exception log writers, each keyed by user id and page URL and returning a
 * ResolveObject of the log model.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Logging;
using System;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Logging
{
    public interface ILogging
    {
        Task<ResolveObject<AuditLog>> AuditLogging(string userId, string pageUrl, string description);
        Task<ResolveObject<ExceptionLog>> ExceptionLogging(string userId, string pageUrl, Exception exception);
    }
}
