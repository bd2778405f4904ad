/*
 * One GraphQL error: a message plus the source locations it reports.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.GraphQL
{
    public class ResolveError
    {
        public string Message { get; set; }
        public IEnumerable<ResolverErrorLocation> Locations { get; set; }
    }
}
