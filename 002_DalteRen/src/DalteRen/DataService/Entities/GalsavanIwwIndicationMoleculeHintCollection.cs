using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanIwwIndicationMoleculeHint" /> instances.
	/// </summary>
	public sealed class GalsavanIwwIndicationMoleculeHintCollection : DataServiceEntityCollection<GalsavanIwwIndicationMoleculeHint>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintCollection" /> class.
		/// </summary>
		public GalsavanIwwIndicationMoleculeHintCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintCollection" /> class.
		/// </summary>
		/// <param name="indicationMoleculeHints">The <see cref="GalsavanIwwIndicationMoleculeHint">indication document hints</see>
		/// to be added to the collection.</param>
		public GalsavanIwwIndicationMoleculeHintCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMoleculeHint> indicationMoleculeHints)
			: base(indicationMoleculeHints)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeHintCollection" /> class.
		/// </summary>
		/// <param name="indicationMoleculeHints">The <see cref="GalsavanIwwIndicationMoleculeHint">indication document hints</see>
		/// to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanIwwIndicationMoleculeHint">indication document hints</see>.</param>
		public GalsavanIwwIndicationMoleculeHintCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMoleculeHint> indicationMoleculeHints, int totalCount)
			: base(indicationMoleculeHints, totalCount)
		{
		}

		#endregion
	}
}
