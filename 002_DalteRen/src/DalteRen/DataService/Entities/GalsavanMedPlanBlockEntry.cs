using System;
using Newtonsoft.Json;
using DalteRen.Data;
using DalteRen.DataService.Enums;
using GalsavanFramework.UI.Data;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// A collection of <see cref="GalsavanMedPlanBlockEntry"/> object.
	/// </summary>
	public sealed class GalsavanMedPlanBlockEntryCollection : DataServiceEntityCollection<GalsavanMedPlanBlockEntry>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockEntryCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockEntryCollection(System.Collections.Generic.IEnumerable<GalsavanMedPlanBlockEntry> medPlanBlockEntries)
			: base(medPlanBlockEntries)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanMedPlanBlockEntryCollection(System.Collections.Generic.IEnumerable<GalsavanMedPlanBlockEntry> medPlanBlockEntries, int totalCount)
			: base(medPlanBlockEntries, totalCount)
		{
		}

		#endregion
	}


	/// <summary>
	/// Represents a GalsavanMedPlanBlockEntry entity.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanMedPlanBlockEntry : Entity
	{
		#region - - - - - - Fields - - - - - -

		private GalsavanMedPlanBlockEntryType _Type;
		private string _ArchivedPzn;
		private string _Pzn;
		private string _DrugName;
		private string _ActiveSubstanceName;
		private string _Strength;
		private string _PharmForm;
		private string _PharmFormCode;
		private Dosage _Dosage;
		private string _DosageQuantity;
		private string _DosageQuantityCode;
		private string _Reference;
		private string _Observation;
		private string _AdditionalText;
		private string _FreeText;
		private string _Header;
		private string _HeaderCode;
		private DateTime? _EmpRecordedDate;
		private DateTime? _EmpLastChangeDate;
		private DateTime? _EmpEndDate;
		private string _EmpComment;
		private bool? _EmpHistoricized;
		private bool? _EmpPermanentMedicationIndicator;
		private bool? _EmpBmpIndicator;
		private string _EmpPznCodeSystem;

		#endregion


		#region - - - - - - Debugging - - - - - -
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this, "Type = {0}", Type);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Returns a boolean value indicating whether the entry has been archived.
		/// Archived entries have no PZN set.
		/// </summary>
		public bool IsArchived => Type == GalsavanMedPlanBlockEntryType.Drug && string.IsNullOrWhiteSpace(Pzn);

		/// <summary>
		/// Tooltip text built from ArchivedPzn; it reads "()" when that is empty.
		/// </summary>
		public string ArchivedToolTip => "Ungültige PZN (" + ArchivedPzn + "), bitte Eintrag ersetzen oder löschen!";

		/// <summary>
		/// Unlike IsArchived, this checks ArchivedPzn and ignores Type.
		/// </summary>
		public bool IsArchivedEntry => ! string.IsNullOrWhiteSpace(ArchivedPzn);

		/// <summary>
		/// Gets or sets the <see cref="Type" />.
		/// </summary>
		public GalsavanMedPlanBlockEntryType Type
		{
			get => _Type;
			set => Set(ref _Type, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="ArchivedPzn" />.
		/// </summary>
		public string ArchivedPzn
		{
			get => _ArchivedPzn;
			set => Set(ref _ArchivedPzn, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="Pzn" />.
		/// </summary>
		public string Pzn
		{
			get => _Pzn;
			set => Set(ref _Pzn, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="DrugName" />.
		/// </summary>
		public string DrugName
		{
			get => _DrugName;
			set
			{
				// While Init is true, changes do not stamp EmpLastChangeDate. Setting an equal
				// value never stamps. The other tracked setters follow this same rule.
				if (!Init && _DrugName != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _DrugName, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="ActiveSubstanceName" />.
		/// </summary>
		public string ActiveSubstanceName
		{
			get => _ActiveSubstanceName;
			set
			{
				if (!Init && _ActiveSubstanceName != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _ActiveSubstanceName, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Strength" />.
		/// </summary>
		public string Strength
		{
			get => _Strength;
			set
			{
				if (!Init && _Strength != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _Strength, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PharmForm" />.
		/// </summary>
		public string PharmForm
		{
			get => _PharmForm;
			set
			{
				if (!Init && _PharmForm != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _PharmForm, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PharmFormCode" />.
		/// </summary>
		public string PharmFormCode
		{
			get => _PharmFormCode;
			set
			{
				if (!Init && _PharmFormCode != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _PharmFormCode, value);
			}
		}

		public Dosage Dosage
		{
			get => _Dosage;
			set
			{
				// Dosage is compared by content, not reference, and Init is not checked. A change
				// stamps only when the previous dosage exists and is not in Text mode, so
				// replacing a null or text dosage never stamps.
				var isSameDosage = Compare(_Dosage, value);
				if (_Dosage != null && _Dosage.Mode != DosageMode.Text && ! isSameDosage)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _Dosage, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DosageQuantity" />.
		/// </summary>
		public string DosageQuantity
		{
			get => _DosageQuantity;
			set
			{
				if (!Init && _DosageQuantity != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _DosageQuantity, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DosageQuantityCode" />.
		/// </summary>
		public string DosageQuantityCode
		{
			get => _DosageQuantityCode;
			set
			{
				if (!Init && _DosageQuantityCode != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _DosageQuantityCode, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Reference" />.
		/// </summary>
		public string Reference
		{
			get => _Reference;
			set
			{
				if (!Init && _Reference != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _Reference, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Observation" />.
		/// </summary>
		public string Observation
		{
			get => _Observation;
			set
			{
				if (!Init && _Observation != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _Observation, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="AdditionalText" />.
		/// </summary>
		public string AdditionalText
		{
			get => _AdditionalText;
			set
			{
				if (!Init && _AdditionalText != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _AdditionalText, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="FreeText" />.
		/// </summary>
		public string FreeText
		{
			get => _FreeText;
			// FreeText, Header, HeaderCode, EmpRecordedDate, EmpBmpIndicator and EmpPznCodeSystem
			// never stamp EmpLastChangeDate.
			set => Set(ref _FreeText, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="Header" />.
		/// </summary>
		public string Header
		{
			get => _Header;
			set => Set(ref _Header, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="HeaderCode" />.
		/// </summary>
		public string HeaderCode
		{
			get => _HeaderCode;
			set => Set(ref _HeaderCode, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpRecordedDate" />.
		/// </summary>
		public DateTime? EmpRecordedDate
		{
			get => _EmpRecordedDate;
			set => Set(ref _EmpRecordedDate, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpLastChangeDate" />.
		/// </summary>
		public DateTime? EmpLastChangeDate
		{
			get => _EmpLastChangeDate;
			// Setting this property directly does not trigger any other stamping.
			set => Set(ref _EmpLastChangeDate, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpEndDate" />.
		/// </summary>
		public DateTime? EmpEndDate
		{
			get => _EmpEndDate;
			set
			{
				// Nullable comparison: going from null to a date, or from a date to null, counts
				// as a change.
				if (!Init && _EmpEndDate != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}

				Set(ref _EmpEndDate, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpComment" />.
		/// </summary>
		public string EmpComment
		{
			get => _EmpComment;
			set
			{
				if (!Init && _EmpComment != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _EmpComment, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpHistoricized" />.
		/// </summary>
		public bool? EmpHistoricized
		{
			get => _EmpHistoricized;
			set
			{
				if (!Init && _EmpHistoricized != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _EmpHistoricized, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpPermanentMedicationIndicator" />.
		/// </summary>
		public bool? EmpPermanentMedicationIndicator
		{
			get => _EmpPermanentMedicationIndicator;
			set
			{
				if (!Init && _EmpPermanentMedicationIndicator != value)
				{
					EmpLastChangeDate = DateTime.Now;
				}
				Set(ref _EmpPermanentMedicationIndicator, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpBmpIndicator" />.
		/// </summary>
		public bool? EmpBmpIndicator
		{
			get => _EmpBmpIndicator;
			set => Set(ref _EmpBmpIndicator, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="EmpPznCodeSystem" />.
		/// </summary>
		public string EmpPznCodeSystem
		{
			get => _EmpPznCodeSystem;
			set => Set(ref _EmpPznCodeSystem, value);
		}

		/// <summary>
		/// Defaults to false, so tracked setters on a fresh entry stamp EmpLastChangeDate unless
		/// Init is set first.
		/// </summary>
		public bool Init { get; set; }

		#endregion


		public GalsavanMedPlanBlockEntry()
		{
			// _Dosage is still null here, so this assignment does not stamp EmpLastChangeDate. The
			// entry starts with an empty Dosage, not null.
			Dosage = new Dosage();
		}

		/// <summary>
		/// The same reference, or both null, counts as equal. One null or different runtime types
		/// count as unequal. Otherwise two objects are equal when their JSON serializations match,
		/// so members left out of JSON do not affect the result.
		/// </summary>
		private bool Compare(object obj, object other)
		{
			if (obj == other)
			{
				return true;

			}
			if (obj == null || other == null)
			{
				return false;
			}
			if (obj.GetType() != other.GetType())
			{
				return false;
			}

			var thisStringItem = JsonConvert.SerializeObject(obj);
			var otherStringItem = JsonConvert.SerializeObject(other);
			return thisStringItem == otherStringItem;
		}
	}
}
