/*
 * Defines filter names as string constants and also exposes them together as one array.
 */
using System.Linq;

namespace DalteRen.DataService.Enums
{
	public static class GalsavanFilterName
	{
		public const string HouseList = "Hausliste";
		public const string Flags = "Merkmale";
		public const string NormSize = "Packungsnormgröße";
		public const string PharmForm = "Darreichungsform";
		public const string Divisibility = "Teilbarkeit";
		public const string Company = "Hersteller";
		public const string DispensingType = "Abgabestatus";
		public const string DiscountInsuranceCompanyGroup = "Rabattiert für GKV";

		/// <summary>
		/// Reflection takes the public static fields and keeps only the literal ones, so the
		/// constants are included and this readonly array itself is not. A newly added const joins
		/// the array automatically.
		/// </summary>
		public static readonly string[] FilterNames = typeof(GalsavanFilterName).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Where(@field => @field.IsLiteral).Select(@field => (string)@field.GetValue(null)).ToArray();
	}
}
