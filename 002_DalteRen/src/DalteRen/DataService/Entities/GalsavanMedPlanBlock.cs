using Newtonsoft.Json;
using GalsavanFramework.UI.Data;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// A collection of <see cref="GalsavanMedPlanBlock"/> object.
	/// </summary>
	public sealed class GalsavanMedPlanBlockCollection : DataServiceEntityCollection<GalsavanMedPlanBlock>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockCollection(System.Collections.Generic.IEnumerable<GalsavanMedPlanBlock> medPlanBlocks)
			: base(medPlanBlocks)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockCollection(System.Collections.Generic.IEnumerable<GalsavanMedPlanBlock> medPlanBlocks, int totalCount)
			: base(medPlanBlocks, totalCount)
		{
		}

		#endregion
	}


	/// <summary>
	/// Represents a GalsavanMedPlanBlock entity.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanMedPlanBlock : Entity
	{
		#region - - - - - - Fields - - - - - -
		/// <summary>
		/// Both are nullable, and nothing here checks that Page does not exceed PageCount, or that
		/// either is set when the other is.
		/// </summary>
		private int? _Page;
		private int? _PageCount;
		/// <summary>
		/// Entries is replaceable through its setter, so a block's entries may be swapped as a
		/// whole rather than edited in place.
		/// </summary>
		private GalsavanMedPlanBlockEntryCollection _Entries;
		#endregion


		#region - - - - - - Debugging - - - - - -

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary> 
		/// Gets or sets the <see cref="Entries" /> <see cref="Page" />. 
		/// </summary>
		public int? Page
		{
			get { return _Page; }
			set { Set(ref _Page, value); }
		}

		/// <summary> 
		/// Gets or sets the <see cref="Entries" /> <see cref="PageCount" />. 
		/// </summary>
		public int? PageCount
		{
			get { return _PageCount; }
			set { Set(ref _PageCount, value); }
		}

		/// <summary> 
		/// Gets or sets the <see cref="GalsavanMedPlanBlock" /> <see cref="Entries" />. 
		/// </summary>
		public GalsavanMedPlanBlockEntryCollection Entries
		{
			get { return _Entries; }
			set { Set(ref _Entries, value); }
		}
		#endregion


		/// <summary>
		/// Entries starts empty, so a block with no entries reports zero items rather than null.
		/// </summary>
		public GalsavanMedPlanBlock()
		{
			Entries = new GalsavanMedPlanBlockEntryCollection();
		}
	}
}
