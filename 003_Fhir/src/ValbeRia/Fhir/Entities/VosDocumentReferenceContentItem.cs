using System;
using System.Security.Cryptography;
using Hl7.Fhir.Model;
using Newtonsoft.Json;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Data;
using ValbeRia.Fhir.Entities.Base;
using ValbeRia.Fhir.Extensions;
using ValbeRia.Validation;

namespace ValbeRia.Fhir.Entities
{
    /// <summary>
    /// Creation itself is not serialized. CreationOutput is written under the name "Creation" as
    /// "dd-MM-yyyy HH:mm:ss", for example "05-04-2023 14:30:00". A null Creation writes null.
    /// </summary>
    public class VosDocumentReferenceContentItem : VosEntity
    {
        /// <summary>
        /// Gets or sets the type element (language/format).
        /// </summary>
        public VosDocumentReferenceContentType Type { get; set; }

        /// <summary>
        /// Gets or sets the language element.
        /// </summary>
        public string? Language { get; set; }

        /// <summary>
        /// Gets or sets the content bytes of the content.
        /// </summary>
        public byte[]? Data { get; set; }

        /// <summary>
        /// Gets or sets the length of the content.
        /// </summary>
        public int? Size { get; set; }

        /// <summary>
        /// Gets or sets the has of the content.
        /// </summary>
        public byte[]? Hash { get; set; }

        /// <summary>
        /// Gets or sets the title of the content.
        /// </summary>
        public string? Title { get; set; }

        /// <summary>
        /// Gets or sets the creation date element.
        /// </summary>
        [JsonIgnore]
        public DateTime? Creation { get; set; }

        /// <summary>
        /// Gets the creation date as string element.
        /// </summary>
        [JsonProperty(nameof(Creation))]
        public string? CreationOutput => this.Creation?.ToString("dd-MM-yyyy HH:mm:ss");

        /// <summary>
        /// Only Type, Language, Hash and Title feed the hash code. Data, Size and Creation do not,
        /// so entries that differ only in those fields hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return CSharp.GetHashCode(this.Type, this.Language, this.Hash, this.Title);
        }
    }
}
