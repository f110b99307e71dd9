using DalteRen.GelbeListeNewsletter.Results;
using ValbeRia.Rest;

namespace DalteRen.GelbeListeNewsletter
{
	/// <summary>
	///     Client für den Gelbe-Liste-Newsletter von Dalverex
	/// </summary>
	public sealed class GelbeListeClient : RestClientBase
	{
		/// <summary>
		///     Url
		/// </summary>
		private readonly string BaseUrl;

		/// <summary>
		///     API-Token
		/// </summary>
		private readonly string Token;

		/// <summary>
		///     Konstruktor
		/// </summary>
		/// <param name="baseUrl">
		///     Url zum Webservice
		/// </param>
		/// <param name="token">
		///     API-Token
		/// </param>
		public GelbeListeClient(string baseUrl, string token) : base(baseUrl)
		{
			// Kept alongside the base constructor call because every request also passes the base
			// URL again as the URL parameter "BaseUrl".
			BaseUrl = baseUrl;
			// Sent as the "token" query parameter on every request, so it appears in each request
			// URL.
			Token = token;
		}

		/// <summary>
		///     Newsletter des Kunden anmelden
		/// </summary>
		/// <param name="dalverexGuid">Dalverex-GUID des Kunden</param>
		/// <param name="order">Kunde will den Newsletter bestellen</param>
		/// <returns>Antwort vom Webservice</returns>
		public string OrderNewsletter(string dalverexGuid, bool order = true)
		{
			// The preference travels as the string "1" or "0". IsNewsletterOrdered treats only "1"
			// as ordered, so both methods must keep this encoding. Passing order = false
			// unsubscribes through the same POST.
			return Request("{dalverex_guid}/preferences/subscriptions.newsletter.gelbe_list/", RestMethod.POST,
				new RestUrlParameter("BaseUrl", BaseUrl),
				new RestUrlParameter("dalverex_guid", dalverexGuid),
				new RestGetParameter("token", Token),
				new RestGetParameter("value_preference", order ? "1" : "0"));
		}

		/// <summary>
		///     Liefert ob der Newsletter des Kunden bestellt wurde
		/// </summary>
		/// <param name="dalverexGuid">Dalverex-GUID des Kunden</param>
		public bool IsNewsletterOrdered(string dalverexGuid)
		{
			// Newsletter abfragen
			string response = Request("{dalverex_guid}/preferences/subscriptions.newsletter.gelbe_list/", RestMethod.GET,
				new RestUrlParameter("BaseUrl", BaseUrl),
				new RestUrlParameter("dalverex_guid", dalverexGuid),
				new RestGetParameter("token", Token));

			// Ergebnis von JSON in Objekt deserialisieren
			GelbeListeNewsletterResult result =
				Newtonsoft.Json.JsonConvert.DeserializeObject<GelbeListeNewsletterResult>(response);

			// Prüfen ob der Newsletter bestellt wurde
			return result.value_preference == "1";
		}
	}
}
