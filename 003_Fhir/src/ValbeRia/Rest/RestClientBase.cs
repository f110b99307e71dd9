using System;
using System.Linq;
using GalsavanFramework.Extensions;
using RestSharp;
using ValbeRia.Json;
using ValbeRia.Logging;

namespace ValbeRia.Rest
{
    /// <summary>
    /// Basis für REST-Clients (RestSharp): setzt die Parameter ein, führt den Request aus,
    /// protokolliert ihn und wandelt die Antwort (JSON, Text oder Binärdaten) um.
    /// </summary>
    public abstract class RestClientBase
    {
        #region Properties

        /// <summary>
        /// Die Basis-URL des REST-Services.
        /// </summary>
        public string BaseUrl { get; }

        /// <summary>
        /// Die Namen der Parameter, deren Werte ins Log geschrieben werden (andere Werte, z.B. Kennwörter, nicht).
        /// </summary>
        protected string[] LoggedParameterNames { get; set; }

        #endregion

        #region Constructors

        protected RestClientBase(string baseUrl)
        {
            BaseUrl = baseUrl;
            LoggedParameterNames = new string[0];
        }

        #endregion

        #region Requests

        /// <summary>
        /// Führt den Request aus und liefert den Inhalt der Antwort als Text.
        /// </summary>
        /// <exception cref="RestException">Der Request ist fehlgeschlagen oder der Server meldet einen HTTP-Fehler.</exception>
        protected virtual string Request(string resource, RestMethod method, params IRestParameter[] parameters)
        {
            return Execute(resource, method, parameters).Content;
        }

        /// <summary>
        /// Führt den Request aus und liefert die Antwort als <typeparamref name="T"/>:
        /// <c>byte[]</c> als Binärdaten, <c>string</c> als Text, sonst aus JSON deserialisiert.
        /// </summary>
        /// <exception cref="RestException">Der Request ist fehlgeschlagen oder der Server meldet einen HTTP-Fehler.</exception>
        protected virtual T Request<T>(string resource, RestMethod method, params IRestParameter[] parameters)
        {
            var response = Execute(resource, method, parameters);

            if (typeof(T) == typeof(byte[]))
                return (T)(object)response.RawBytes;

            if (typeof(T) == typeof(string))
                return (T)(object)response.Content;

            return JSerialize.Deserialize<T>(response.Content);
        }

        private IRestResponse Execute(string resource, RestMethod method, IRestParameter[] parameters)
        {
            parameters = parameters ?? new IRestParameter[0];

            var request = new RestRequest(resource, (Method)Enum.Parse(typeof(Method), method.GetDescription()));
            foreach (var parameter in parameters)
            {
                if (parameter.ParameterType == ParameterType.RequestBody)
                    request.AddParameter(ContentType(parameter.HttpValue as string), parameter.HttpValue, ParameterType.RequestBody); // RestSharp sends a body's name as its content type
                else
                    request.AddParameter(parameter.HttpName, parameter.HttpValue, parameter.ParameterType);
            }

            var description = method.GetDescription() + " " + resource + parameters
                .Where(parameter => LoggedParameterNames?.Contains(parameter.HttpName) == true)
                .Select(parameter => " " + parameter.HttpName + "=" + parameter.HttpValue)
                .AsString("");

            Log.Write(LogEntrySeverity.Verbose, LogEntrySource.Communication, LogEntryType.Information, "REST request: " + description);

            var response = new RestClient(BaseUrl).Execute(request);

            if (response.ResponseStatus != ResponseStatus.Completed)
            {
                Log.Write(LogEntrySeverity.Error, LogEntrySource.Communication, LogEntryType.Default, "REST request failed: " + description + ": " + response.ErrorMessage);
                throw new RestException("REST request failed: " + description + ": " + response.ErrorMessage, null, response.ErrorException);
            }

            if (!response.IsSuccessful)
            {
                Log.Write(LogEntrySeverity.Error, LogEntrySource.Communication, LogEntryType.Default, "REST request failed: " + description + ": HTTP " + (int)response.StatusCode + " " + response.Content);
                throw new RestException("REST request failed: " + description + ": HTTP " + (int)response.StatusCode, response.Content, response.ErrorException);
            }

            return response;
        }

        private static string ContentType(string body)
        {
            var text = body?.TrimStart();
            return text != null && (text.StartsWith("{") || text.StartsWith("[")) ? "application/json" : "application/x-www-form-urlencoded";
        }

        #endregion
    }

    /// <summary>
    /// Ein fehlgeschlagener REST-Request; bei einem HTTP-Fehler mit dem Inhalt der Antwort.
    /// </summary>
    public sealed class RestException : Exception
    {
        /// <summary>
        /// Der Inhalt der Antwort des Servers (null, wenn keine Antwort kam).
        /// </summary>
        public string ResponseContent { get; }

        public RestException(string message, string responseContent, Exception innerException)
            : base(message, innerException)
        {
            ResponseContent = responseContent;
        }
    }
}
