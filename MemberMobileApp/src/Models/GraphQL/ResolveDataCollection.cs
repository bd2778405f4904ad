/*
 * Wraps a sequence of T results; Results is null until set.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.GraphQL
{
    public class ResolveDataCollection<T>
    {
        public IEnumerable<T> Results { get; set; }
    }
}
