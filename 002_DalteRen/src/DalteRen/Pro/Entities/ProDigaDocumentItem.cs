/*
 * Titled text entry; SUBITEMS nests further entries recursively and may be null or empty.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProDigaDocumentItem
    {
        public string TITLE { get; set; }
        public string TEXT { get; set; }
        public ProDigaDocumentItem[] SUBITEMS { get; set; }
    }
}
