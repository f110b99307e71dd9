using ValbeRia.Entities;


namespace DalteRen.DataService.Entities
{
	/// <summary>
	/// Represents a collection of <see cref="GalsavanBenefitAssessment" /> instances.
	/// </summary>
	public sealed class GalsavanBenefitAssessmentCollection : DataServiceEntityCollection<GalsavanBenefitAssessment>
	{
		#region - - - - - - Constructors - - - - - -

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanBenefitAssessmentCollection" /> class.
		/// </summary>
		public GalsavanBenefitAssessmentCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanBenefitAssessmentCollection" /> class.
		/// </summary>
		/// <param name="benefitAssessments">The <see cref="GalsavanBenefitAssessment">benefit assessments</see> to be added to the collection.</param>
		public GalsavanBenefitAssessmentCollection(System.Collections.Generic.IEnumerable<GalsavanBenefitAssessment> benefitAssessments)
			: base(benefitAssessments)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalsavanBenefitAssessmentCollection" /> class.
		/// </summary>
		/// <param name="benefitAssessments">The <see cref="GalsavanBenefitAssessment">benefit assessments</see> to be added to the collection.</param>
		/// <param name="totalCount">The total count of <see cref="GalsavanBenefitAssessment">benefit assessments</see>.</param>
		public GalsavanBenefitAssessmentCollection(System.Collections.Generic.IEnumerable<GalsavanBenefitAssessment> benefitAssessments, int totalCount)
			: base(benefitAssessments, totalCount)
		{
		}

		#endregion
	}
}
