/*
 * Typed collection of GalsavanDigaDocumentItem, used both for a document's top-level Items and for
 * each item's SubItems. The constructors only forward the items and an optional total count to the
 * base.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDigaDocumentItemCollection : DataServiceEntityCollection<GalsavanDigaDocumentItem>
	{
		public GalsavanDigaDocumentItemCollection()
		{
		}

		public GalsavanDigaDocumentItemCollection(IEnumerable<GalsavanDigaDocumentItem> documentItems)
			: base(documentItems)
		{
		}

		public GalsavanDigaDocumentItemCollection(IEnumerable<GalsavanDigaDocumentItem> documentItems, int totalCount)
			: base(documentItems, totalCount)
		{
		}
	}
}
