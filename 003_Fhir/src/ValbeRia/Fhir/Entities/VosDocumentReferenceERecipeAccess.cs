using ValbeRia.Fhir.Entities.Base;

namespace ValbeRia.Fhir.Entities
{
    public class VosDocumentReferenceERecipeAccess : VosEntity
    {
        /// <summary>
        /// Gets or sets the Unblock code element.
        /// </summary>
        public string? Code { get; set; }

        /// <summary>
        /// Gets or sets the EPrescription task id element.
        /// </summary>
        public string? TaskId { get; set; }

        public override int GetHashCode()
        {
            // Only TaskId feeds the hash, so a change to Code leaves it unchanged; a null TaskId
            // hashes to 0.
            return this.TaskId?.GetHashCode() ?? 0;
        }
    }
}
