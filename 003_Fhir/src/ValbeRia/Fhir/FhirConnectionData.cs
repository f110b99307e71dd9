/*
 * Holds the base URL, TLS flag, user name and password for a FHIR server connection, plus string
 * key constants that all share a "Fhir." prefix.
 */
using ValbeRia.Logging;

namespace ValbeRia.Fhir
{
    public sealed class FhirConnectionData
    {
        public const string BaseUrlKey = "Fhir.BaseUrl";
        public const string IsTlsConnectionKey =  "Fhir.IsTls";
        public const string UserNameKey = "Fhir.UserName";
        public const string AuthKey = "Fhir.Auth";
        public const string LogKey =  "Fhir.Log";
        public const string PrescriptionPdfBackgroundKey =  "Fhir.PrescriptionPdfBackground";
        public const string FhirDeleteBundleIfEmptyKey = "Fhir.FhirDeleteBundleIfEmpty";

        public string BaseUrl { get; set; }

        public bool IsTlsConnection { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Leaves every property at its default, so BaseUrl, Username and Password stay null until
        /// set.
        /// </summary>
        public FhirConnectionData()
        {
        }

        /// <summary>
        /// Writes the base URL, TLS flag and user name to the log at Information severity, then
        /// assigns all four values; the password is assigned but never logged.
        /// </summary>
        public FhirConnectionData(
            string baseUrl,
            bool isTlsConnection,
            string username,
            string password) : this()
        {
            Log.Write(ValbeRia.Logging.LogEntrySeverity.Information, LogEntrySource.Fhir, LogEntryType.Information, $"FhirConnectionData BaseUrl = {baseUrl}");
            Log.Write(ValbeRia.Logging.LogEntrySeverity.Information, LogEntrySource.Fhir, LogEntryType.Information, $"FhirConnectionData IsTlsConnection = {isTlsConnection}");
            Log.Write(ValbeRia.Logging.LogEntrySeverity.Information, LogEntrySource.Fhir, LogEntryType.Information, $"FhirConnectionData Username = {username}");
            this.BaseUrl = baseUrl;
            this.IsTlsConnection = isTlsConnection;
            this.Username = username;
            this.Password = password;
        }
    }
}
