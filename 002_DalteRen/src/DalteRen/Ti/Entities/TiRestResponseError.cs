/*
 * Carries an error response: code, detail, title and status strings, plus an issue component,
 * source, SOAP traces and a validation result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DalteRen.Ti.Enums;

namespace DalteRen.Ti.Entities
{
    public sealed class TiRestResponseError
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("issueComponent")]
        public TiIssueComponent IssueComponent { get; set; }

        [JsonProperty("source")]
        public TiRestResponseErrorSource Source { get; set; }

        /// <summary>
        /// Status is a string, not a number.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Null, not empty, when "traces" is absent.
        /// </summary>
        [JsonProperty("traces")]
        public List<TiSoapTraceInfo> Traces { get; set; }

        [JsonProperty("validationResult")]
        public TiValidationResult ValidationResult { get; set; }
    }
}
