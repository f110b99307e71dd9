using System;
using System.Linq;
using System.Text;
using GalsavanFramework.Extensions;
using DalteRen.DataService;
using DalteRen.Medic.Entities;
using DalteRen.Medic.Results;
using DalteRen.Pro.Results;
using ValbeRia.Json;
using ValbeRia.Rest;

namespace DalteRen.Medic
{
	/// <summary>
	///		Client für die Medic-API (AMTS: Wechselwirkungen, Rote-Hand-Briefe, VigieA, Fachinformationen).
	///		Die Sitzung wird mit dem Auto-Login-Schlüssel des Dalverex-Benutzers eröffnet.
	/// </summary>
	/// <remarks>
	///		Pfade unter der Basis-URL (…/medic/1/); jede Antwort ist ein <see cref="MedicResult{T}"/>:
	///		POST session/login/ (partnerId, autoLoginKey), GET session/check/, GET metadata/,
	///		GET documents/{documentId}/ (documentTypeCode), GET interactions/ (productIds, durch Komma getrennt),
	///		GET vigiea/{pzn}/, GET redhandletters/ (page ab 1, pageSize; pageSize 0 nur die Anzahl),
	///		GET redhandletters/{documentId}/pdf/ (das PDF selbst). Die Sitzung steht im Query-Parameter sessionId.
	/// </remarks>
	internal sealed class MedicClient : RestClientBase
	{
		#region Fields

		private readonly string PartnerId;
		private readonly string DalverexUrl;
		private readonly string DalverexToken;

		#endregion

		#region Constructors

		public MedicClient(string baseUrl, string partnerId, string dalverexUrl, string dalverexToken)
			: base(baseUrl)
		{
			PartnerId = partnerId;
			DalverexUrl = dalverexUrl;
			DalverexToken = dalverexToken;

			LoggedParameterNames = new[] { "documentId", "documentTypeCode", "productIds", "pzn", "page", "pageSize" };
		}

		#endregion

		#region Properties

		/// <summary>
		///		TRUE, wenn Medic und Dalverex (dessen Auto-Login-Schlüssel die Sitzung eröffnet) eingerichtet sind.
		/// </summary>
		public bool IsClientAvailable => !BaseUrl.IsNullOrWhiteSpace() && !PartnerId.IsNullOrWhiteSpace()
			&& !DalverexUrl.IsNullOrWhiteSpace() && !DalverexToken.IsNullOrWhiteSpace();

		#endregion

		#region Session

		/// <summary>
		///		Eröffnet eine Sitzung; liefert ihre ID oder null, wenn der Schlüssel abgelehnt wird.
		/// </summary>
		public string Login(string autoLoginKey)
		{
			var result = Request<MedicResult<string>>("session/login/", RestMethod.POST,
				new RestPostParameter("partnerId", PartnerId),
				new RestPostParameter("autoLoginKey", autoLoginKey));

			return result.Status.Code == 200 ? result.ResultObject : null;
		}

		/// <summary>
		///		Prüft die Sitzung: ResultObject 1, wenn sie gültig ist, sonst 0.
		/// </summary>
		public MedicResult<int> CheckSessionId(string sessionId)
		{
			if (!IsClientAvailable || sessionId.IsNullOrWhiteSpace())
				return new MedicResult<int> { Status = new MedicResultStatus { Code = 200, Text = "OK" }, ResultObject = 0 };

			return Request<MedicResult<int>>("session/check/", RestMethod.GET, Session(sessionId));
		}

		#endregion

		#region AMTS

		public MedicGetMetadataResult GetMetadata(string sessionId)
		{
			return Request<MedicGetMetadataResult>("metadata/", RestMethod.GET, Session(sessionId));
		}

		public MedicResult<ProGetDocumentsResult> GetDocuments(string sessionId, int documentId, string documentTypeCode)
		{
			return Request<MedicResult<ProGetDocumentsResult>>("documents/{documentId}/", RestMethod.GET,
				new RestUrlParameter("documentId", documentId.ToString()),
				new RestGetParameter("documentTypeCode", documentTypeCode),
				Session(sessionId));
		}

		public MedicGetInteractionsResult GetInteractions(string sessionId, int[] productIds)
		{
			return Request<MedicGetInteractionsResult>("interactions/", RestMethod.GET,
				new RestGetParameter("productIds", productIds.Select(id => id.ToString()).AsString(",")),
				Session(sessionId));
		}

		public VigieA GetVigieA(string sessionId, string pzn)
		{
			return Result(Request<MedicResult<VigieA>>("vigiea/{pzn}/", RestMethod.GET, new RestUrlParameter("pzn", pzn), Session(sessionId)));
		}

		#endregion

		#region Red-Hand Letters

		public MedicGetRedHandLettersResult GetRedHandLettersMaxCount(string sessionId)
		{
			return GetRedHandLetters(sessionId, 1, 0);
		}

		public MedicGetRedHandLettersResult GetRedHandLetters(string sessionId, int page, int pageSize)
		{
			return Request<MedicGetRedHandLettersResult>("redhandletters/", RestMethod.GET,
				new RestGetParameter("page", page.ToString()),
				new RestGetParameter("pageSize", pageSize.ToString()),
				Session(sessionId));
		}

		public byte[] GetRedHandLetterPdf(string sessionId, Guid documentId)
		{
			var pdf = Request<byte[]>("redhandletters/{documentId}/pdf/", RestMethod.GET, new RestUrlParameter("documentId", documentId.ToString()), Session(sessionId));

			// Instead of the PDF, Medic answers an error with its status JSON.
			if (pdf.FirstOrDefault() == '{')
				Result(JSerialize.Deserialize<MedicResult<object>>(Encoding.UTF8.GetString(pdf)));
			return pdf;
		}

		#endregion

		/// <summary>
		///		Das Ergebnisobjekt; ein anderer Status als 200 wird als <see cref="DataServiceException"/> geworfen.
		/// </summary>
		private static T Result<T>(MedicResult<T> result) =>
			result.Status.Code == 200 ? result.ResultObject : throw new DataServiceException(result.Status.Code, result.Status.Text);

		private static IRestParameter Session(string sessionId) => new RestGetParameter("sessionId", sessionId);
	}
}
