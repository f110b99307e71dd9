using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanIwwIndication" /> instances.
	/// </summary>
	public sealed class GalsavanIwwIndicationCollection : DataServiceEntityCollection<GalsavanIwwIndication>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationCollection" /> class.
		/// </summary>
		public GalsavanIwwIndicationCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationCollection" /> class.
		/// </summary>
		/// <param name="indications">The <see cref="GalsavanIwwIndication">indications</see> to be added to the collection.</param>
		public GalsavanIwwIndicationCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndication> indications)
			: base(indications)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationCollection" /> class.
		/// </summary>
		/// <param name="indications">The <see cref="GalsavanIwwIndication">indications</see> to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanIwwIndication">indications</see>.</param>
		public GalsavanIwwIndicationCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndication> indications, int totalCount)
			: base(indications, totalCount)
		{
		}

		#endregion
	}
}
