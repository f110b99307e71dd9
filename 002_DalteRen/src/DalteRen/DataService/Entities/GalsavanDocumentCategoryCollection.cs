/*
 * Typed collection of GalsavanDocumentCategory items, which GalsavanDocument creates empty for its
 * Categories. It adds nothing to the base, and the totalCount overload passes that value on
 * unchanged.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanDocumentCategoryCollection : DataServiceEntityCollection<GalsavanDocumentCategory>
    {
        public GalsavanDocumentCategoryCollection()
        {
        }

        public GalsavanDocumentCategoryCollection(IEnumerable<GalsavanDocumentCategory> documentCategories) : base(documentCategories)
        {
        }

        public GalsavanDocumentCategoryCollection(IEnumerable<GalsavanDocumentCategory> documentCategories, Int32 totalCount) : base(documentCategories, totalCount)
        {
        }
    }
}
