/*
 * A GraphQL request body: the query text plus an untyped Variables object.
 */
namespace MemberMobileApp.Models.GraphQL
{
    public class GraphQLRequestModel
    {
        public string Query { get; set; }
        public object Variables { get; set; }
    }
}
