/*
 * Typed collection of GalsavanDigaDocument over DataServiceEntityCollection. It can start empty,
 * wrap a sequence, or wrap a sequence with a separate totalCount; the sequence and count go to the
 * base unchanged.
 */
using System.Collections.Generic;


namespace DalteRen.DataService.Entities
{
    public sealed class GalsavanDigaDocumentCollection : DataServiceEntityCollection<GalsavanDigaDocument>
    {
        public GalsavanDigaDocumentCollection()
        {
        }


        public GalsavanDigaDocumentCollection(IEnumerable<GalsavanDigaDocument> documents)
            : base(documents)
        {
        }


        public GalsavanDigaDocumentCollection(IEnumerable<GalsavanDigaDocument> documents, int totalCount)
            : base(documents, totalCount)
        {
        }
    }
}
