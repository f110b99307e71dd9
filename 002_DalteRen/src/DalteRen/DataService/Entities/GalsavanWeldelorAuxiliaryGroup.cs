/*
 * Top level of a three-level hierarchy of groups, places and subgroups. A group's Code is just its
 * Id, while places and subgroups build their codes by appending their own Id to a ParentCode.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Extensions;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanWeldelorAuxiliaryGroup : Entity
	{
		#region Private Fields

		private string _Name;
		private GalsavanWeldelorAuxiliaryPlaceCollection _WeldelorAuxiliaryPlaces;

		#endregion

		#region Public Properties

		public string Code => Id.ToString();

		public string Name
		{
			get { return _Name; }
			set { Set(ref _Name, value, "Name"); }
		}

		public GalsavanWeldelorAuxiliaryPlaceCollection WeldelorAuxiliaryPlaces
		{
			get { return _WeldelorAuxiliaryPlaces; }
			set { Set(ref _WeldelorAuxiliaryPlaces, value, "WeldelorAuxiliaryPlaces"); }
		}

		/// <summary>
		/// Pads the Id to at least two digits, so Id 3 with Name "X" gives "03 X".
		/// </summary>
		public string FullName => $"{Id:D2} {Name}";

		#endregion

		#region Public Constructors

		/// <summary>
		/// Starts with an empty places collection so callers can add children without a null check.
		/// </summary>
		public GalsavanWeldelorAuxiliaryGroup() => WeldelorAuxiliaryPlaces = new GalsavanWeldelorAuxiliaryPlaceCollection();

		#endregion
	}
}
