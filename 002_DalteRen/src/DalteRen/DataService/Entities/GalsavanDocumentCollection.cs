/*
 * Typed collection of GalsavanDocument items with three pass-through constructors: empty, from a
 * sequence, or from a sequence with a separate totalCount.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanDocumentCollection : DataServiceEntityCollection<GalsavanDocument>
    {
        public GalsavanDocumentCollection()
        {
        }

        public GalsavanDocumentCollection(IEnumerable<GalsavanDocument> documents) : base(documents)
        {
        }

        public GalsavanDocumentCollection(IEnumerable<GalsavanDocument> documents, Int32 totalCount) : base(documents, totalCount)
        {
        }
    }
}
