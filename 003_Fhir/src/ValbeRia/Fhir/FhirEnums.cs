/*
 * Enumerations for the FHIR layer: the start-up context of the prescribing software with the codes
 * 0 to 12, an operation state, and a category of known FHIR servers.
 */
namespace ValbeRia.Fhir
{
    /// <summary>
    /// Aufrufkontext der Verordnungssoftware (KBV_CS_VoS_StartUp_Context)
    /// </summary>
    public enum FhirStartUpContext
    {
        /// <summary>
        /// The explicit numbers tie each context to its code, so reordering or inserting members
        /// does not shift the existing values.
        /// </summary>
        None = 0,
        WithoutCallContext = 1,
        FirstRegulation = 2,
        Reregulation = 3,
        Administration = 4,
        DrugResearchWithoutPatientContext = 5,
        DrugResearchWithPatientContext = 6,
        CreateNewMedicationPlanForPatients = 7,
        UpdateMedicationPlanBasedOnBarcodeOnMedicationPlan = 8,
        UpdateMedicationPlanBasedOnExistingStructuredMedicationPlan = 9,
        RunStatistics = 10,
        HousePharmacy = 11,
        CancellationEPrescription = 12
    }

    /// <summary>
    /// Ergebnis einer FHIR-Operation
    /// </summary>
    public enum FhirOperationState
    {
        Undefined
    }

    /// <summary>
    /// Art eines bekannten FHIR-Servers
    /// </summary>
    public enum KnownFhirServerCategory
    {
        Unknown,
        BelsalorJaldazo
    }
}
