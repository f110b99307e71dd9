using System;
using Newtonsoft.Json;
using GalsavanFramework.UI.Data;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// A collection of <see cref="GalsavanHouseListChangeLog"/> object.
	/// </summary>
	public sealed class GalsavanHouseListChangeLogCollection : DataServiceEntityCollection<GalsavanHouseListChangeLog>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogCollection(System.Collections.Generic.IEnumerable<GalsavanHouseListChangeLog> houseListChangeLogs)
			: base(houseListChangeLogs)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanHouseListChangeLogCollection(System.Collections.Generic.IEnumerable<GalsavanHouseListChangeLog> houseListChangeLogs, int totalCount)
			: base(houseListChangeLogs, totalCount)
		{
		}

		#endregion
	}


	/// <summary>
	/// Represents a GalsavanHouseListChangeLog entity.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanHouseListChangeLog : Entity
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Date is a non-nullable DateTime, so an unset log holds DateTime.MinValue rather than
		/// null.
		/// </summary>
		private System.DateTime _Date;
		private GalsavanHouseListChangeLogEntryCollection _Entries;

		#endregion


		#region - - - - - - Debugging - - - - - -

		/// <summary>
		/// The debugger display reads Entries.Count, so Entries must stay non-null or the display
		/// itself throws NullReferenceException.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this, "Date = {0}, Entries: {1}", Date, Entries.Count);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary> 
		/// Gets or sets the <see cref="GalsavanHouseListChangeLog" /> <see cref="Date">Date</see>. 
		/// </summary>
		public System.DateTime Date
		{
			get { return _Date; }
			set { Set(ref _Date, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="GalsavanHouseListChangeLog" /> <see cref="Entries">entries</see>.
		/// </summary>
		public GalsavanHouseListChangeLogEntryCollection Entries
		{
			get { return _Entries; }
			set { Set(ref _Entries, value); }
		}
		#endregion


		/// <summary>
		/// Creates an empty Entries collection so a new log reports zero entries rather than null,
		/// which the debugger display above depends on.
		/// </summary>
		public GalsavanHouseListChangeLog()
		{
			Entries = new GalsavanHouseListChangeLogEntryCollection();
		}
	}
}
