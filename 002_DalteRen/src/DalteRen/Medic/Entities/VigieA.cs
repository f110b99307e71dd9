using System;
using Newtonsoft.Json;
using DalteRen.Medic.Enums;
using GalsavanFramework.UI.Data;
using ValbeRia.Entities.Serialization;

namespace DalteRen.Medic.Entities
{
	/// <summary>
	///		VigieA
	/// </summary>
	public sealed class VigieA
	{
		/// <summary>
		///		Meldungen
		/// </summary>
		[JsonProperty(PropertyName = "lines")]
		public VigieADocument[] Documents { get; set; }

	}

	/// <summary>
	///		Vigie-A-Dokument
	/// </summary>
	public sealed class VigieADocument : ObservableObject
	{
		/// <summary>
		///		Typ der Warnung
		/// </summary>
		[JsonProperty(PropertyName = "type")]
		[JsonConverter(typeof(StringToEnumSerializer<VigieADocumentType>))]
		public VigieADocumentType? Type { get; set; }

		/// <summary>
		///		Titel
		/// </summary>
		[JsonProperty(PropertyName = "title")]
		public string Title { get; set; }

		/// <summary>
		///		Beschreibung
		/// </summary>
		[JsonProperty(PropertyName = "teasertext")]
		public string Text { get; set; }

		/// <summary>
		///		URL
		/// </summary>
		[JsonProperty(PropertyName = "targeturl")]
		public string Url { get; set; }

	}
}
