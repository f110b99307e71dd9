using Newtonsoft.Json;

namespace DalteRen.Medic.Entities
{
	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfungs-Nachrichten
	/// </summary>
	public sealed class AmtsDrugSafety
	{
		/// <summary>
		///		Nachrichten
		/// </summary>
		[JsonProperty(PropertyName = "drugSafetyCheckMessage")]
		public AmtsDrugSafetyMessage[] Messages { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Untersuchungsreferenz
	/// </summary>
	public sealed class AmtsDrugSafetyMessageReference
	{
		/// <summary>
		///		Quelle
		/// </summary>
		[JsonProperty(PropertyName = "source")]
		public AmtsDrugSafetyMessageReferenceSource Source { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Untersuchungsreferenz-Quelle
	/// </summary>
	public sealed class AmtsDrugSafetyMessageReferenceSource
	{
		/// <summary>
		///		Name der Quelle
		/// </summary>
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Daten-Untersuchung-Arzneimittel-Code
	/// </summary>
	public sealed class AmtsDrugSafetyMessageDataInteractionMedicineCode
	{
		/// <summary>
		///		Produkt-ID
		/// </summary>
		[JsonProperty(PropertyName = "code")]
		public string Code { get; set; }
	}
}
