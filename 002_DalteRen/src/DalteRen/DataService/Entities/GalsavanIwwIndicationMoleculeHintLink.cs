namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a link in a GALSAVAN IWW indication molecule hint.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanIwwIndicationMoleculeHintLink : ValbeRia.Entities.Entity
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Only the ATC code and description are stored as text; the link holds no reference to a
		/// molecule object.
		/// </summary>
		private string _AtcCode;
		private string _Description;

		#endregion


		#region - - - - - - Debug - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMoleculeHintLink" />'s ATC code.
		/// </summary>
		public string AtcCode
		{
			get => _AtcCode;
			set => Set(ref _AtcCode, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationMoleculeHintLink" />'s description.
		/// </summary>
		public string Description
		{
			get => _Description;
			set => Set(ref _Description, value);
		}

		#endregion
	}
}
