using Newtonsoft.Json;
using GalsavanFramework.UI.Data;
using ValbeRia.Json.Converters;

namespace DalteRen.Medic.Entities
{
	/// <summary>
	///		Amts
	/// </summary>
	public sealed class Amts
	{
		/// <summary>
		///		Arzneimittelsicherheitsprüfungs-Nachrichten.
		/// </summary>
		[JsonProperty(PropertyName = "drugSafetyCheckMessages")]
		public AmtsDrugSafety DrugSafety { get; set; }

	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung
	/// </summary>
	public sealed class AmtsDrugSafetyMessage
	{
		/// <summary>
		///		Wie schwerwiegend ist die gemeldete Arzneimittelsicherheitsprüfungs-Nachricht?
		/// </summary>
		[JsonProperty(PropertyName = "severity")]
		public AmtsSeverity Severity { get; set; }

		/// <summary>
		///		Untersuchungsreferenz
		/// </summary>
		[JsonProperty(PropertyName = "reference")]
		public AmtsDrugSafetyMessageReference Reference { get; set; }

		/// <summary>
		///		Details
		/// </summary>
		[JsonProperty(PropertyName = "data")]
		public AmtsDrugSafetyMessageData Data { get; set; }

		/// <summary>
		///		Fehlermeldung
		/// </summary>
		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Schweregrad
	/// </summary>
	public sealed class AmtsSeverity
	{
		/// <summary>
		///		Schweregrad
		/// </summary>
		[JsonProperty(PropertyName = "level")]
		public AmtsSeverityLevel Level { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Schweregrad-Level
	/// </summary>
	public sealed class AmtsSeverityLevel
	{
		/// <summary>
		///		ID des Schweregrads
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public int Id { get; set; }

		/// <summary>
		///		Name des Schweregrads
		/// </summary>
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Ergebnis
	/// </summary>
	public sealed class AmtsMetadata
	{
		/// <summary>
		///		Einträge
		/// </summary>
		[JsonProperty(PropertyName = "metaDataEntries")]
		public AmtsMetadataEntry Entries { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Ergebnis-Eintrag
	/// </summary>
	public sealed class AmtsMetadataEntry
	{
		/// <summary>
		///		Eintrag
		/// </summary>
		[JsonProperty(PropertyName = "metaDataEntry")]
		public AmtsMetadataDetails[] Entry { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Ergebnis-Eintrag-Details
	/// </summary>
	public sealed class AmtsMetadataDetails
	{
		/// <summary>
		///		Eintrag-ID
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public string Id { get; set; }

		/// <summary>
		///		Eintrag-Name
		/// </summary>
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		/// <summary>
		///		Eintrag-Wert
		/// </summary>
		[JsonProperty(PropertyName = "value")]
		public string Value { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Daten
	/// </summary>
	public sealed class AmtsDrugSafetyMessageData
	{
		/// <summary>
		///		Untersuchung
		/// </summary>
		[JsonProperty(PropertyName = "interaction")]
		public AmtsDrugSafetyMessageDataInteraction Interaction { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Daten-Untersuchung
	/// </summary>
	public sealed class AmtsDrugSafetyMessageDataInteraction
	{
		/// <summary>
		///		Hinweise
		/// </summary>
		[JsonProperty(PropertyName = "notes")]
		public string Notes { get; set; }

		/// <summary>
		///		Besondere Vorsichtsmaßnahmen
		/// </summary>
		[JsonProperty(PropertyName = "precaution")]
		public string Precaution { get; set; }

		/// <summary>
		///		Arzneimittel
		/// </summary>
		[JsonProperty(PropertyName = "medicine")]
		public AmtsDrugSafetyMessageDataInteractionMedicine[] Medicine { get; set; }
	}

	/// <summary>
	///		Amts-Arzneimittelsicherheitsprüfung-Daten-Untersuchung-Arzneimittel
	/// </summary>
	public sealed class AmtsDrugSafetyMessageDataInteractionMedicine
	{
		/// <summary>
		///		PZN
		/// </summary>
		[JsonProperty(PropertyName = "code")]
		public AmtsDrugSafetyMessageDataInteractionMedicineCode Code { get; set; }
	}
}
