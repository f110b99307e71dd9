/*
 * Lowest level of the hierarchy: a named subgroup holding a type collection, created empty by the
 * constructor, and a Code built from its parent's code.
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
	public sealed class GalsavanWeldelorAuxiliarySubGroup : Entity
	{
		#region Private Fields

		private string _Name;
		private string _ParentCode;
		private GalsavanWeldelorAuxiliaryTypeCollection _WeldelorAuxiliaryTypes;

		#endregion

		#region Public Properties

		public string Name
		{
			get { return _Name; }
			set { Set(ref _Name, value, "Name"); }
		}

		public string ParentCode
		{
			get { return _ParentCode; }
			set { Set(ref _ParentCode, value, "ParentCode"); }
		}

		/// <summary>
		/// Appends the Id to ParentCode, so a place code "4.2" and Id 7 give "4.2.7". FullName uses
		/// only the Id, not this Code.
		/// </summary>
		public string Code => $"{ParentCode}.{Id}";

		public GalsavanWeldelorAuxiliaryTypeCollection WeldelorAuxiliaryTypes
		{
			get { return _WeldelorAuxiliaryTypes; }
			set { Set(ref _WeldelorAuxiliaryTypes, value, "WeldelorAuxiliaryTypes"); }
		}

		public string FullName => $"{Id:D2} {Name}";

		#endregion

		#region Public Constructors

		public GalsavanWeldelorAuxiliarySubGroup() => WeldelorAuxiliaryTypes = new GalsavanWeldelorAuxiliaryTypeCollection();

		#endregion
	}
}
