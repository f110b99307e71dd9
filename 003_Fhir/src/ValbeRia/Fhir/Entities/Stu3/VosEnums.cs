// Enums der STU3-Entitäten. Die Zahlenwerte sind die Codes der KBV-/fhir.de-Codesysteme, aus denen die Konverter sie lesen, None (nicht angegeben)
// ist -1, wo es einen Code 0 gibt; Enums, die einem Hl7-Enum entsprechen, folgen dessen Reihenfolge, da die Konverter sie über den Zahlenwert umsetzen.
namespace ValbeRia.Fhir.Entities.Stu3
{
    /// <summary>
    /// Art der Allergie/Unverträglichkeit (AllergyIntolerance.AllergyIntoleranceType)
    /// </summary>
    public enum VosAllergyIntoleranceType
    {
        None = -1,
        Allergy = 0,
        Intolerance = 1
    }

    /// <summary>
    /// Diagnosesicherheit (ICD-10-GM)
    /// </summary>
    public enum VosConditionDiagnosticReliabilityType
    {
        /// <summary>
        /// None takes 0 here and the letters follow from 1, so reordering members shifts every
        /// number. The Description holds the German wording for each letter.
        /// </summary>
        None,
        [System.ComponentModel.Description("ausgeschlossen")]
        A,
        [System.ComponentModel.Description("gesichert")]
        G,
        [System.ComponentModel.Description("Verdacht auf")]
        V,
        [System.ComponentModel.Description("Zustand nach")]
        Z
    }

    /// <summary>
    /// Zuzahlungsstatus (0 = nicht befreit, 1 = befreit)
    /// </summary>
    public enum VosCoverageCoPaymentState
    {
        None = -1,
        NotExempt = 0,
        Exempt = 1
    }

    /// <summary>
    /// Art des ruhenden Leistungsanspruchs (1 = vollständig, 2 = eingeschränkt)
    /// </summary>
    public enum VosCoverageDormantBenefitEntitlementType
    {
        /// <summary>
        /// Unlike the other enums, None is 0 here, because the codes of this type start at 1.
        /// </summary>
        None = 0,
        Complete = 1,
        Restricted = 2
    }

    /// <summary>
    /// Status des Versicherungsverhältnisses (FinancialResourceStatusCodes)
    /// </summary>
    public enum VosCoverageFinancialResourceStatusCode
    {
        None = -1,
        Active = 0,
        Cancelled = 1,
        Draft = 2,
        EnteredInError = 3
    }

    /// <summary>
    /// Selektivvertrag (0 = nicht vorhanden, 1 = vorhanden, 9 = Feld wird nicht genutzt)
    /// </summary>
    public enum VosCoverageSelectiveContract
    {
        None = -1,
        NotAvailable = 0,
        IsAvailable = 1,
        /// <summary>
        /// NotUsed is 9, not 3; the gap mirrors the code, so do not renumber.
        /// </summary>
        NotUsed = 9
    }

    /// <summary>
    /// Wohnortprinzip: KV-Bereich des Wohnorts (KBV_VS_SFHIR_ITA_WOP)
    /// </summary>
    public enum VosCoverageWop
    {
        /// <summary>
        /// The values are the region codes and are not contiguous, so never renumber or fill the
        /// gaps. None stays 0 because no region uses it.
        /// </summary>
        None = 0,
        SchleswigHolstein = 1,
        Hamburg = 2,
        Bremen = 3,
        Niedersachsen = 17,
        WestfalenLippe = 20,
        Nordrhein = 38,
        Hessen = 46,
        RheinlandPfalz = 51,
        BadenWuerttemberg = 52,
        Bayern = 71,
        Berlin = 72,
        Saarland = 73,
        MecklenburgVorpommern = 78,
        Brandenburg = 83,
        SachsenAnhalt = 88,
        Thueringen = 93,
        Sachsen = 98
    }

    /// <summary>
    /// Verknüpfung mit einem Medikationsplan (DocumentRelationshipType)
    /// </summary>
    public enum VosDocumentReferenceMedicationPlanLinkType
    {
        None = -1,
        Replaces = 0,
        Transforms = 1,
        Signs = 2,
        Appends = 3
    }

    /// <summary>
    /// Verwendung des Namens (HumanName.NameUse)
    /// </summary>
    public enum VosHumanNameUse
    {
        /// <summary>
        /// VosHumanName.IsEmpty reads this empty Description to treat None as unset.
        /// </summary>
        [System.ComponentModel.Description("")]
        None = -1,
        Usual = 0,
        Official = 1,
        Temp = 2,
        Nickname = 3,
        Anonymous = 4,
        Old = 5,
        Maiden = 6
    }

    /// <summary>
    /// Art des Namenspräfixes (iso21090-EN-qualifier); AC = akademischer Titel
    /// </summary>
    public enum VosHumanNamePrefixPartQualifier
    {
        /// <summary>
        /// The empty Description is what VosHumanName.IsEmpty checks to treat None as unset.
        /// </summary>
        [System.ComponentModel.Description("")]
        None,
        AC
    }
}
