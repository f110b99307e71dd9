/*
 * Summarizes a product package with camelCase names: size fields, sales status, several prices as
 * nullable decimals, house list names and an array of alternative discount agreements. The
 * debugger summary shows id and the quoted name.
 */
using System.Diagnostics;
using GalsavanFramework.Text;
using static GalsavanFramework.CSharp;

namespace DalteRen.Pro.Entities
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	sealed class ProProductPackageThin : ProEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay => DebuggerDisplay<ProProductPackageThin>("id = {0}, name = {1}", this.id, new QuotedString(this.name));

		public int? id { get; set; }

		public string name { get; set; }

		public string sizeNormSizeCode { get; set; }

		public decimal? sizeAmount { get; set; }

		public string sizeUnitCode { get; set; }

		public int? factor1 { get; set; }

		public int? factor2 { get; set; }

		public string salesStatusCode { get; set; }

		public int? disAgrFlag { get; set; }

		public ProAlternativeDiscountAgreement[] alternativeDiscountAgreements { get; set; }

		public decimal? pricePharmacySale { get; set; }

		public decimal? pricePatientPayment { get; set; }

		public decimal? pricePatientPaymentWithDiscount { get; set; }

		public decimal? priceFixed { get; set; }

		public string patientPaymentHint { get; set; }

		/// <summary>
		/// hasArvFlag is bool?, while disAgrFlag, samplePackageFlag and cheaperPackageExistsFlag
		/// are int?, so the flags are tested in two different ways.
		/// </summary>
		public bool? hasArvFlag { get; set; }

		public int? samplePackageFlag { get; set; }

		public int? cheaperPackageExistsFlag { get; set; }

		/// <summary>
		/// houseListNames is a plain string array that can be null as well as empty.
		/// </summary>
		public string[] houseListNames { get; set; }

		public decimal? pricePatientPaymentAdd { get; set; }
	}
}
