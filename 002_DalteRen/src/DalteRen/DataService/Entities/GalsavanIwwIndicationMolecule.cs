using System.Windows.Media;

namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a GALSAVAN IWW indication molecule.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanIwwIndicationMolecule : ValbeRia.Entities.Entity
	{
		#region - - - - - - Fields - - - - - -

		private string _Name;
		/// <summary>
		/// CategoryId and Category are set independently; nothing here keeps the id and its text in
		/// step.
		/// </summary>
		private int _CategoryId;
		private string _Category;
		/// <summary>
		/// System.Windows.Media.Color is a struct, so Color is never null; an unset molecule holds
		/// default(Color).
		/// </summary>
		private Color _Color;
		private string _AtcCode;
		private GalsavanIwwIndicationMoleculeHintCollection _Hints;
		/// <summary>
		/// Same collection type as GalsavanIwwIndication.Documents.
		/// </summary>
		private GalsavanIwwIndicationDocumentCollection _Documents;

		#endregion


		#region - - - - - - Debug - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s name.
		/// </summary>
		public string Name
		{
			get => _Name;
			set => Set(ref _Name, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s category id.
		/// </summary>
		public int CategoryId
		{
			get => _CategoryId;
			set => Set(ref _CategoryId, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s category.
		/// </summary>
		public string Category
		{
			get => _Category;
			set => Set(ref _Category, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s colour.
		/// </summary>
		public Color Color
		{
			get => _Color;
			set => Set(ref _Color, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s ATC code.
		/// </summary>
		public string AtcCode
		{
			get => _AtcCode;
			set => Set(ref _AtcCode, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule" />'s 
		/// <see cref="GalsavanIwwIndicationMoleculeHintCollection">hints</see>.
		/// </summary>
		public GalsavanIwwIndicationMoleculeHintCollection Hints
		{
			get => _Hints;
			set => Set(ref _Hints, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMolecule">molecule's</see> 
		/// <see cref="GalsavanIwwIndicationDocumentCollection">documents</see>.
		/// </summary>
		public GalsavanIwwIndicationDocumentCollection Documents
		{
			get => _Documents;
			set => Set(ref _Documents, value);
		}

		#endregion


		/// <summary>
		/// Hints and Documents start empty so callers can enumerate or add to them at once; the
		/// setters still allow replacing them with null.
		/// </summary>
		public GalsavanIwwIndicationMolecule()
		{
			Hints = new GalsavanIwwIndicationMoleculeHintCollection();
			Documents = new GalsavanIwwIndicationDocumentCollection();
		}
	}
}
