/*
 * Holds a message, a status and the Eob content as a string.
 */
namespace MemberMobileApp.Models.Documents
{
    public class MemberEobDocument
    {
        public string Message { get; set; }
        public string Status { get; set; }
        public string EobBinaryString { get; set; }
    }
}
