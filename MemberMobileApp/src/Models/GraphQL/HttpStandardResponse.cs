/*
 * Pairs an HTTP status code with a typed response payload of T.
 */
using System.Net;

namespace MemberMobileApp.Models.GraphQL
{
    public class HttpStandardResponse<T>
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public T Response { get; set; }
    }
}
