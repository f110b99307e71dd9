namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a GALSAVAN IWW indication molecule hint.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanIwwIndicationMoleculeHint : ValbeRia.Entities.Entity
	{
		#region - - - - - - Fields - - - - - -

		private string _Text;
		/// <summary>
		/// A hint may have text and no links; the constructor makes that case an empty collection.
		/// </summary>
		private GalsavanIwwIndicationMoleculeHintLinkCollection _Links;

		#endregion


		#region - - - - - - Debug - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMoleculeHint" />'s text.
		/// </summary>
		public string Text
		{
			get => _Text;
			set => Set(ref _Text, value);
		}

		/// <summary>
		/// Gets or sets the links associated with the <see cref="GalsavanIwwIndicationMoleculeHint" />.
		/// </summary>
		public GalsavanIwwIndicationMoleculeHintLinkCollection Links
		{
			get => _Links;
			set => Set(ref _Links, value);
		}

		#endregion


		/// <summary>
		/// Links starts empty so a hint without links enumerates as zero items instead of throwing
		/// on null.
		/// </summary>
		public GalsavanIwwIndicationMoleculeHint()
		{
			Links = new GalsavanIwwIndicationMoleculeHintLinkCollection();
		}
	}
}
