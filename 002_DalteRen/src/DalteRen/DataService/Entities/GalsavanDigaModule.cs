/*
 * Describes one module with its metadata, platforms and prescription units, and derives summary
 * values from those units for display. The derived properties are JSON-ignored and recomputed on
 * each read, so they reflect the collections as they stand at that moment. Most of them require
 * PrescriptionUnits to be non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using Newtonsoft.Json;
using DalteRen.DataService.Entities;
using DalteRen.DataService.Extensions;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;
using System.Linq;

namespace DalteRen.DataService.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanDigaModule : Entity
	{
		#region Private Fields
		
		private string _Name;
		private string _Category;
		private string[] _Languages;
		private string _AdditionalHardware;
		private string _AdditionalHardwareDescription;
		private string _MedicalIntendedPurpose;
		private GalsavanDigaPlatformCollection _Platforms;
		private GalsavanDigaPrescriptionUnitCollection _PrescriptionUnits;
		private GalsavanDiga _Diga;

		#endregion

		#region Public Properties

		private string DebuggerDisplay { get { return GalsavanFramework.CSharp.DebuggerDisplay(this, "Id = {0}, Name = {1}", Id, Name.QuotedString()); } }
		
		public string Name
		{
			get { return _Name; }
			set { Set(ref _Name, value, "Name"); }
		}
		
		public string Category
		{
			get { return _Category; }
			set { Set(ref _Category, value, "Category"); }
		}

		public string[] Languages
		{
			get { return _Languages; }
			set { Set(ref _Languages, value, "Languages"); }
		}
		
		public string AdditionalHardware
		{
			get { return _AdditionalHardware; }
			set { Set(ref _AdditionalHardware, value, "AdditionalHardware"); }
		}
		
		public string AdditionalHardwareDescription
		{
			get { return _AdditionalHardwareDescription; }
			set { Set(ref _AdditionalHardwareDescription, value, "AdditionalHardwareDescription"); }
		}
		
		public string MedicalIntendedPurpose
		{
			get { return _MedicalIntendedPurpose; }
			set { Set(ref _MedicalIntendedPurpose, value, "MedicalIntendedPurpose"); }
		}
		
		public GalsavanDigaPlatformCollection Platforms
		{
			get { return _Platforms; }
			set { Set(ref _Platforms, value, "Platforms"); }
		}

		public GalsavanDigaPrescriptionUnitCollection PrescriptionUnits
		{
			get { return _PrescriptionUnits; }
			set { Set(ref _PrescriptionUnits, value, "PrescriptionUnits"); }
		}

		/// <summary>
		/// Link to the owning Diga, left out of JSON output.
		/// </summary>
		[JsonIgnore]
		public GalsavanDiga Diga
		{
			get { return _Diga; }
			set { Set(ref _Diga, value, "Diga"); }
		}

		/// <summary>
		/// Flattens every unit's AgeGroups and groups them by value, yielding each distinct value
		/// once in first-seen order. With units holding [a,b] and [b,c], it yields a, b, c. The
		/// query is deferred and runs again on each enumeration.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<string> AgeGroups => PrescriptionUnits.SelectMany(unit => unit.AgeGroups)
																  .GroupBy(group => @group)
																  .Select(x => x.Key);

		[JsonIgnore]
		public IEnumerable<string> GenderGroups => PrescriptionUnits.SelectMany(unit => unit.GenderGroups)
																	.GroupBy(group => @group)
																	.Select(x => x.Key);
		
		[JsonIgnore]
		public IEnumerable<string> InappropriateGenderGroups => PrescriptionUnits.SelectMany(unit => unit.InappropriateGenderGroups)
																				.GroupBy(group => @group)
																				.Select(x => x.Key);

		/// <summary>
		/// Collects the Code of every indication across all units and yields each distinct code
		/// once.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<string> IcdCodes => PrescriptionUnits.SelectMany(unit => unit.Indications)
																.GroupBy(group => group.Code)
																.Select(x => x.Key);

		/// <summary>
		/// Maps each unit to one of two labels by an exact, case-sensitive match on its
		/// AdditionalCosts text, then removes repeats. One unit with the matching text and one with
		/// "20 EUR" give both labels, while no units at all give only the no-costs label.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<string> AdditionalCosts => PrescriptionUnits.Count != 0
														  ? PrescriptionUnits.Select(unit => unit.AdditionalCosts == "Es fallen keine Zusatzkosten an" ? "Keine Zusatzkosten" : "Zusatzkosten").GroupBy(group => group).Select(x => x.Key)
														  : new[] { "Keine Zusatzkosten" };

		/// <summary>
		/// Picks the first label when any unit has a non-null ContractualMedicalServices value, and
		/// the second otherwise, including when there are no units.
		/// </summary>
		[JsonIgnore]
		public string HasContractualMedicalServices => PrescriptionUnits.Any(x => x.ContractualMedicalServices != null)
														   ? "Vertragsärztliche Leistungen erforderlich"
														   : "Keine vertragsärztliche Leistungen erforderlich";

		/// <summary>
		/// Concatenates the distinct non-null values with no separator, so "A", "B", "A" becomes
		/// "AB".
		/// </summary>
		[JsonIgnore]
		public string ContractualMedicalServices => String.Concat(PrescriptionUnits?.Where(x => x.ContractualMedicalServices != null).Select(z => z.ContractualMedicalServices).GroupBy(y => y).Select(x => x.Key));

		/// <summary>
		/// Distinct platform names in first-seen order; a null Platforms gives null.
		/// </summary>
		[JsonIgnore]
		public string[] PlatformsGroup => Platforms?.GroupBy(platform => platform.Name).Select(group => group.Key).ToArray();
		#endregion
	}
}
