/*
 * Mirrors a GraphQL reply: HTTP status, a Data wrapper of T results, and Errors, each null unless
 * filled.
 */
using System.Collections.Generic;
using System.Net;

namespace MemberMobileApp.Models.GraphQL
{
    public class ResolveObject<T>
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public ResolveDataCollection<T> Data { get; set; }
        public IEnumerable<ResolveError> Errors { get; set; }
    }
}
