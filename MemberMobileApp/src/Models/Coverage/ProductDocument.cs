/*
 * Links a product to one document: integer ids for the map entry, product code and document,
 * alongside the product's code, name and class and the document's type, type name and name.
 */
namespace MemberMobileApp.Models.Coverage
{
    public class ProductDocument
    {
        public int DocumentMapId { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductClass { get; set; }
        public string DocumentType { get; set; }
        public string DocumentTypeName { get; set; }
        public int DocumentId { get; set; }
        public string DocumentName { get; set; }
    }
}
