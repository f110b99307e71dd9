using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanIwwIndicationMolecule" /> instances.
	/// </summary>
	public sealed class GalsavanIwwIndicationMoleculeCollection : DataServiceEntityCollection<GalsavanIwwIndicationMolecule>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeCollection" /> class.
		/// </summary>
		public GalsavanIwwIndicationMoleculeCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeCollection" /> class.
		/// </summary>
		/// <param name="indicationMolecules">The <see cref="GalsavanIwwIndicationMolecule">indication molecules</see>
		/// to be added to the collection.</param>
		public GalsavanIwwIndicationMoleculeCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMolecule> indicationMolecules)
			: base(indicationMolecules)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanIwwIndicationMoleculeCollection" /> class.
		/// </summary>
		/// <param name="indicationMolecules">The <see cref="GalsavanIwwIndicationMolecule">indication molecules</see>
		/// to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanIwwIndicationMolecule">indication molecules</see>.</param>
		public GalsavanIwwIndicationMoleculeCollection(System.Collections.Generic.IEnumerable<GalsavanIwwIndicationMolecule> indicationMolecules, int totalCount)
			: base(indicationMolecules, totalCount)
		{
		}

		#endregion
	}
}
