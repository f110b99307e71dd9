using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanIwwIndicationMoleculeHintLink" /> instances.
	/// </summary>
	public sealed class GalsavanIwwIndicationMoleculeHintLinkCollection : DataServiceEntityCollection<GalsavanIwwIndicationMoleculeHintLink>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintLinkCollection" /> class.
		/// </summary>
		public GalsavanIwwIndicationMoleculeHintLinkCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintLinkCollection" /> class.
		/// </summary>
		/// <param name="indicationMoleculeHintLinks">The <see cref="GalsavanIwwIndicationMoleculeHintLink">indication document hint links</see>
		/// to be added to the collection.</param>
		public GalsavanIwwIndicationMoleculeHintLinkCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMoleculeHintLink> indicationMoleculeHintLinks)
			: base(indicationMoleculeHintLinks)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintLinkCollection" /> class.
		/// </summary>
		/// <param name="indicationMoleculeHintLinks">The <see cref="GalsavanIwwIndicationMoleculeHintLink">indication document hint links</see>
		/// to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanIwwIndicationMoleculeHintLink">indication document hint links</see>.</param>
		public GalsavanIwwIndicationMoleculeHintLinkCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMoleculeHintLink> indicationMoleculeHintLinks, int totalCount)
			: base(indicationMoleculeHintLinks, totalCount)
		{
		}

		#endregion
	}
}
