/*
 * Holds a subscriber flag, the member numbers this context can access, and a policy statement
 * string.
 */
using MemberMobileApp.Helpers;
using System.Collections.Generic;

namespace MemberMobileApp.Models.Coverage
{
    public class MemberHipaaContext
    {
        public bool IsSubscriber { get; set; }
        public IEnumerable<string> AccessToMemberNumbers { get; set; }
        public string PolicyStatement { get; set; }
    }
}
