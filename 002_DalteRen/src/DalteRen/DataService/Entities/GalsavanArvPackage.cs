/*
 * Holds one package record as an entity. Every settable property stores its value through the
 * inherited Set call, passing its own property name, so whatever Set adds applies to all of them
 * alike. The debugger shows the record by Id only.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using DalteRen.DataService.Entities;
using GalsavanFramework;
using Newtonsoft.Json;
using DalteRen.DataService.Extensions;
using GalsavanFramework.Extensions;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// The nq specifier shows the DebuggerDisplay string without surrounding quotes.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanArvPackage : Entity
	{
		#region Private Fields
		private decimal? _DddAmount;
		private GalsavanProductPackage _Package;
		private int? _PackageId;
		private string _PZN;
		private int? _IwwCategoryId;
		private bool _DesiredFlag;
		private bool _DiscountvalidFlag;
		#endregion

		#region Public Properties

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay { get { return this.DebuggerDisplay("Id = {0}", Id); } }

		
		public decimal? DddAmount
		{
			get { return _DddAmount; }
			set { Set(ref _DddAmount, value, "DddAmount"); }
		}

		
		/// <summary>
		/// Package and PackageId are stored independently, and assigning one does not change the
		/// other here. Callers that set the object have to keep the id in step themselves.
		/// </summary>
		public GalsavanProductPackage Package
		{
			get { return _Package; }
			set { Set(ref _Package, value, "Package"); }
		}

		public int? PackageId
		{
			get { return _PackageId; }
			set { Set(ref _PackageId, value, "PackageId"); }
		}

		public string PZN
		{
			get { return _PZN; }
			set { Set(ref _PZN, value, "PZN"); }
		}

		public int? IwwCategoryId
		{
			get { return _IwwCategoryId; }
			set { Set(ref _IwwCategoryId, value, "IwwCategoryId"); }
		}

		public bool DesiredFlag
		{
			get { return _DesiredFlag; }
			set { Set(ref _DesiredFlag, value, "DesiredFlag"); }
		}

		public bool DiscountvalidFlag
		{
			get { return _DiscountvalidFlag; }
			set { Set(ref _DiscountvalidFlag, value, "DiscountvalidFlag"); }
		}

		#endregion
	}
}
