/*
 * Holds a status string and a PDF carried as a string.
 */
namespace MemberMobileApp.Models.Documents
{
    public class DocumentResponse
    {
        public string Status { get; set; }
        public string PDFBinaryString { get; set; }
    }
}
