/*
 * Carries a category with two text values; an unset Category reads as Green, the enum's zero
 * value.
 */
using DalteRen.DataService.Entities;
using DalteRen.DataService.Enums;
using GalsavanFramework;

namespace DalteRen.DataService.Results
{
	public sealed class GalsavanWeldelorPackageDataResult
	{
		public GalsavanWeldelorCategory Category { get; set; }
		public string PricePatientPayment { get; set; }
		public string Notification { get; set; }
	}
}
