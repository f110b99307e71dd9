/*
 * A titled document whose content is an array of items.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaDocument
    {
        public string TITLE { get; set; }
        public ProDigaDocumentItem[] ITEMS { get; set; }
    }
}
