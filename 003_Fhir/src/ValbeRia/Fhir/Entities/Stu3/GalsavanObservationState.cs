/*
 * Observation statuses with German Description labels and explicit values. Because None is -1,
 * default(GalsavanObservationState) and an unassigned field are Registered, not None.
 */
namespace ValbeRia.Fhir.Entities.Stu3
{
    public enum GalsavanObservationState
    {
        /// <summary>
        /// A caller that needs an unset status must assign None explicitly, since zero maps to
        /// Registered.
        /// </summary>
        [System.ComponentModel.Description("")]
        None = -1,
        [System.ComponentModel.Description("Registriert")]
        Registered = 0,
        [System.ComponentModel.Description("Vorläufig")]
        Preliminary = 1,
        [System.ComponentModel.Description("Endgültig")]
        Final = 2,
        [System.ComponentModel.Description("Geändert")]
        Amended = 3,
        [System.ComponentModel.Description("Korrigiert")]
        Corrected = 4,
        [System.ComponentModel.Description("Abgebrochen")]
        Cancelled = 5,
        [System.ComponentModel.Description("Fehlerhafte Eingabe")]
        EnteredInError = 6,
        [System.ComponentModel.Description("Unbekannt")]
        Unknown = 7,
    }
}
