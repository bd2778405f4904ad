/*
 * Line and column of a GraphQL error position, as integers.
 */
namespace MemberMobileApp.Models.GraphQL
{
    public class ResolverErrorLocation
    {
        public int Line { get; set; }
        public int Column { get; set; }
    }
}
