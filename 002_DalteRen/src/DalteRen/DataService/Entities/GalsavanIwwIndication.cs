namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a GALSAVAN IWW indication structure.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanIwwIndication : ValbeRia.Entities.Entity
	{
		#region - - - - - - Fields - - - - - -

		private string _Name;
		/// <summary>
		/// Children holds the same type, so indications form a tree of any depth; code that walks
		/// it should not assume a fixed number of levels.
		/// </summary>
		private GalsavanIwwIndicationCollection _Children;
		private GalsavanIwwIndicationMoleculeCollection _Molecules;
		/// <summary>
		/// Same collection type as GalsavanIwwIndicationMolecule.Documents, so documents can be
		/// handled alike at both levels.
		/// </summary>
		private GalsavanIwwIndicationDocumentCollection _Documents;

		#endregion


		#region - - - - - - Debug - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndication" />'s Name.
		/// </summary>
		public string Name
		{
			get => _Name;
			set => Set(ref _Name, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndication" />'s Children <see cref="GalsavanIwwIndicationCollection">collection</see>.
		/// </summary>
		public GalsavanIwwIndicationCollection Children
		{
			get => _Children;
			set => Set(ref _Children, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMoleculeCollection">collection</see> of <see cref="GalsavanIwwIndication">'s
		/// Molecules.
		/// </summary>
		public GalsavanIwwIndicationMoleculeCollection Molecules
		{
			get => _Molecules;
			set => Set(ref _Molecules, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationDocumentCollection">collection</see> of <see cref="GalsavanIwwIndication">'s
		/// Documents.
		/// </summary>
		public GalsavanIwwIndicationDocumentCollection Documents
		{
			get => _Documents;
			set => Set(ref _Documents, value);
		}

		#endregion


		/// <summary>
		/// All three collections start empty rather than null, so a leaf indication has an empty
		/// Children collection.
		/// </summary>
		public GalsavanIwwIndication()
		{
			Children = new GalsavanIwwIndicationCollection();
			Molecules = new GalsavanIwwIndicationMoleculeCollection();
			Documents = new GalsavanIwwIndicationDocumentCollection();
		}
	}
}
