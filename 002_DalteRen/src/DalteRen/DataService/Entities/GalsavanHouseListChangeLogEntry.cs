using GalsavanFramework.UI.Data;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// A collection of <see cref="GalsavanHouseListChangeLogEntry"/> object.
	/// </summary>
	public sealed class GalsavanHouseListChangeLogEntryCollection : DataServiceEntityCollection<GalsavanHouseListChangeLogEntry>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogEntryCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogEntryCollection(System.Collections.Generic.IEnumerable<GalsavanHouseListChangeLogEntry> houseListChangeLogEntries)
			: base(houseListChangeLogEntries)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogEntryCollection(System.Collections.Generic.IEnumerable<GalsavanHouseListChangeLogEntry> houseListChangeLogEntries, int totalCount)
			: base(houseListChangeLogEntries, totalCount)
		{
		}

		#endregion
	}


	/// <summary>
	/// Represents a GalsavanHouseListChangeLogEntry entity.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanHouseListChangeLogEntry : Entity
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Every value here is a string, so OldValue and NewValue keep no type from the property
		/// they came from; ChangedProperty names that property only as text.
		/// </summary>
		private string _Pzn;
		private string _Name;
		private string _ChangedProperty;
		/// <summary>
		/// OldValue and NewValue are independent; either may be null, and nothing here requires
		/// them to differ.
		/// </summary>
		private string _OldValue;
		private string _NewValue;

		#endregion


		#region - - - - - - Debugging - - - - - -

		/// <summary>
		/// Shows only Pzn, so two entries for the same Pzn that differ in ChangedProperty look
		/// identical in the debugger.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this, "Pzn = {0}", Pzn);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="Pzn" />.
		/// </summary>
		public string Pzn
		{
			get => _Pzn;
			set => Set(ref _Pzn, value);
		}

		/// <summary> 
		/// Gets or sets the <see cref="GalsavanHouseListChangeLogEntry" /> <see cref="Name">Display</see>. 
		/// </summary>
		public string Name
		{
			get { return _Name; }
			set { Set(ref _Name, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="ChangedProperty" />.
		/// </summary>
		public string ChangedProperty
		{
			get => _ChangedProperty;
			set => Set(ref _ChangedProperty, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="OldValue" />.
		/// </summary>
		public string OldValue
		{
			get => _OldValue;
			set => Set(ref _OldValue, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="NewValue" />.
		/// </summary>
		public string NewValue
		{
			get => _NewValue;
			set => Set(ref _NewValue, value);
		}

		#endregion
	}
}
