using Newtonsoft.Json;

namespace DalteRen.GelbeListeNewsletter.Results
{
	/// <summary>
	///     Rückgabeobjekt einer Newsletterabfrage
	/// </summary>
	public sealed class GelbeListeNewsletterResult
	{
		/// <summary>
		///     Bezeichnung
		/// </summary>
		[JsonProperty("label_preference")]
		public string label_preference { get; set; }

		/// <summary>
		///     Alias
		/// </summary>
		[JsonProperty("alias_preference")]
		public string alias_preference { get; set; }

		/// <summary>
		///     Wert
		/// </summary>
		[JsonProperty("value_preference")]
		public string value_preference { get; set; }
	}
}
