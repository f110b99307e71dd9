/*
 * Wraps a list of catalog entries on the shared data-service collection base and adds a way to
 * turn a nested entry tree into one flat collection.
 */
namespace DalteRen.DataService.Entities
{
    using System.Collections.Generic;

    public sealed class GalsavanCatalogEntryCollection :
        DataServiceEntityCollection<GalsavanCatalogEntry>
    {
        #region constructors
        public GalsavanCatalogEntryCollection()
        {
        }

        public GalsavanCatalogEntryCollection(IEnumerable<GalsavanCatalogEntry> catalogEntries)
            : base(catalogEntries)
        {
        }

        public GalsavanCatalogEntryCollection(IEnumerable<GalsavanCatalogEntry> catalogEntries, int totalCount)
            : base(catalogEntries, totalCount)
        {
        }
        #endregion

        /// <summary>
        /// Gets a new Entry Collection containing all Entries of this collection or it's descendants.
        /// </summary>
        public GalsavanCatalogEntryCollection FlattenHierarchy()
        {
            // Hands the base flattening routine a selector that yields each entry's Children, then
            // wraps the resulting sequence through the sequence-only constructor, so no total
            // count is passed on.
            return new GalsavanCatalogEntryCollection(FlattenHierarchy(entry => entry.Children));
        }
    }
}
