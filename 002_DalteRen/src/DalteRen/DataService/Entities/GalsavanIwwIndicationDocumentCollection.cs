using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanIwwIndicationDocument" /> instances.
	/// </summary>
	public sealed class GalsavanIwwIndicationDocumentCollection : DataServiceEntityCollection<GalsavanIwwIndicationDocument>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationDocumentCollection" /> class.
		/// </summary>
		public GalsavanIwwIndicationDocumentCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationDocumentCollection" /> class.
		/// </summary>
		/// <param name="indicationDocuments">The <see cref="GalsavanIwwIndicationDocument">indication documents</see> to be added to the collection.</param>
		public GalsavanIwwIndicationDocumentCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationDocument> indicationDocuments)
			: base(indicationDocuments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationDocumentCollection" /> class.
		/// </summary>
		/// <param name="indicationDocuments">The <see cref="GalsavanIwwIndicationDocument">indication documents</see> to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanIwwIndicationDocument">indication documents</see>.</param>
		public GalsavanIwwIndicationDocumentCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationDocument> indicationDocuments, int totalCount)
			: base(indicationDocuments, totalCount)
		{
		}

		#endregion
	}
}
