using Newtonsoft.Json;
using DalteRen.Medic.Entities;
using ValbeRia.Json;

namespace DalteRen.Medic.Results
{
	/// <summary>
	///		Antwort der Medic-API: Status und Ergebnisobjekt
	/// </summary>
	public class MedicResult<T>
	{
		/// <summary>
		///		Status (200 OK, 204 kein Inhalt, 401 Sitzung oder Anmeldeschlüssel ungültig)
		/// </summary>
		[JsonProperty(PropertyName = "status")]
		public MedicResultStatus Status { get; set; }

		/// <summary>
		///		Ergebnisobjekt
		/// </summary>
		[JsonProperty(PropertyName = "resultObject")]
		public T ResultObject { get; set; }
	}

	/// <summary>
	///		Status einer Antwort der Medic-API
	/// </summary>
	public sealed class MedicResultStatus
	{
		/// <summary>
		///		Code
		/// </summary>
		[JsonProperty(PropertyName = "code")]
		public int Code { get; set; }

		/// <summary>
		///		Text
		/// </summary>
		[JsonProperty(PropertyName = "text")]
		public string Text { get; set; }
	}

	/// <summary>
	///		Metadaten der AMTS-Anwendung
	/// </summary>
	public sealed class MedicGetMetadataResult : MedicResult<AmtsMetadata>
	{
		/// <summary>
		///		Einträge
		/// </summary>
		[JsonIgnore]
		public AmtsMetadataDetails[] Metadata => ResultObject?.Entries?.Entry ?? new AmtsMetadataDetails[0];
	}

	/// <summary>
	///		Wechselwirkungsprüfung: das Ergebnisobjekt ist das AMTS-Prüfergebnis als JSON-Text
	/// </summary>
	public sealed class MedicGetInteractionsResult : MedicResult<string>
	{
		/// <summary>
		///		AMTS-Prüfergebnis
		/// </summary>
		[JsonIgnore]
		public Amts ResultObjectInner => ResultObject == null ? null : JSerialize.Deserialize<Amts>(ResultObject);
	}
}
