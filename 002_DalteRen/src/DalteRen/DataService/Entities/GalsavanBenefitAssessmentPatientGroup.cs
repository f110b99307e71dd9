using System;
using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// A collection of <see cref="GalsavanBenefitAssessmentPatientGroup"/> object.
	/// </summary>
	public sealed class GalsavanBenefitAssessmentPatientGroupCollection : DataServiceEntityCollection<GalsavanBenefitAssessmentPatientGroup>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanBenefitAssessmentPatientGroupCollection()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanBenefitAssessmentPatientGroupCollection(System.Collections.Generic.IEnumerable<GalsavanBenefitAssessmentPatientGroup> benefitAssessmentPatientGroups)
			: base(benefitAssessmentPatientGroups)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GalsavanBenefitAssessmentPatientGroupCollection(System.Collections.Generic.IEnumerable<GalsavanBenefitAssessmentPatientGroup> benefitAssessmentPatientGroups, int totalCount)
			: base(benefitAssessmentPatientGroups, totalCount)
		{
		}

		#endregion
	}


	/// <summary>
	/// Represents a GalsavanBenefitAssessmentPatientGroup entity.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class GalsavanBenefitAssessmentPatientGroup : Entity
	{
		#region - - - - - - Fields - - - - - -

		/// <summary>
		/// Either date may be null, and nothing here checks that DateFrom lies before DateTo.
		/// </summary>
		private string _Description;
		private DateTime? _DateFrom;
		private DateTime? _DateTo;
		private string _PrivacyText;
		private int? _DocumentId;
		/// <summary>
		/// Held as a plain array, so replacing single codes in place does not go through the
		/// setter; assign a new array to have the change pass through Set.
		/// </summary>
		private string[] _IcdCodes;

		#endregion


		#region - - - - - - Debugging - - - - - -

		/// <summary>
		/// Hidden from the debugger's member list because the class-level DebuggerDisplay already
		/// shows it; ",nq" drops the surrounding quotes.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => GalsavanFramework.CSharp.DebuggerDisplay(this, "Id = {0}", Id);

		#endregion


		#region - - - - - - Properties - - - - - -

		/// <summary>
		/// Gets or sets the <see cref="Description" />.
		/// </summary>
		public string Description
		{
			get => _Description;
			set => Set(ref _Description, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="DateFrom" />.
		/// </summary>
		public DateTime? DateFrom
		{
			get => _DateFrom;
			set => Set(ref _DateFrom, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="DateTo" />.
		/// </summary>
		public DateTime? DateTo
		{
			get => _DateTo;
			set => Set(ref _DateTo, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="PrivacyText" />.
		/// </summary>
		public string PrivacyText
		{
			get => _PrivacyText;
			set => Set(ref _PrivacyText, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="DocumentId" />.
		/// </summary>
		public int? DocumentId
		{
			get => _DocumentId;
			set => Set(ref _DocumentId, value);
		}

		/// <summary>
		/// Gets or sets the <see cref="IcdCodes" />.
		/// </summary>
		public string[] IcdCodes
		{
			get => _IcdCodes;
			set => Set(ref _IcdCodes, value);
		}

		#endregion


		/// <summary>
		/// Starts IcdCodes as an empty array so a new instance can be enumerated without a null
		/// check; the setter still accepts null later.
		/// </summary>
		public GalsavanBenefitAssessmentPatientGroup()
		{
			// Assigned through the property rather than the field, so even the initial value goes
			// through Set.
			IcdCodes = new string[0];
		}
	}
}
