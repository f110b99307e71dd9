/*
 * Holds the list of validation errors.
 */
using System.Collections.Generic;

namespace DalteRen.Ti.Entities
{
    public sealed class TiValidationResult
    {
        /// <summary>
        /// Has no JsonProperty attribute, so it is written as "Errors"; Json.NET's case-insensitive
        /// fallback still reads "errors".
        /// </summary>
        public List<TiValidationError> Errors { get; set; }
    }
}
