namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a GALSAVAN IWW indication document.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanIwwIndicationDocument : ValbeRia.Entities.Entity
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Index is a plain int that starts at 0; nothing here ties it to the document's position
		/// in its collection.
		/// </summary>
		private int _Index;
		private string _Name;
		private string _FileName;

		#endregion


		#region - - - - - - Debug - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationDocument" />'s Index.
		/// </summary>
		public int Index
		{
			get => _Index;
			set => Set(ref _Index, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationDocument" />'s name.
		/// </summary>
		public string Name
		{
			get => _Name;
			set => Set(ref _Name, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanIwwIndicationDocument" />'s filename.
		/// </summary>
		public string FileName
		{
			get => _FileName;
			set => Set(ref _FileName, value);
		}

		#endregion
	}
}
