namespace DalteRen.Ti.Enums
{
    // Codes of the TI connector's answers. The code reads them by their description (StringToEnumSerializer)
    // and names no member, so the members stand with the connector's interface, not here.
    public enum TiAccidentType { }

    public enum TiAsv { }

    public enum TiCardStatus { }

    public enum TiCardType { }

    public enum TiDocState { }

    public enum TiDocType { }

    public enum TiEvidenceResultStatus { }

    public enum TiGender { }

    public enum TiIdentifierType { }

    public enum TiInsuranceProvider { }

    public enum TiInsuranceType { }

    public enum TiIssueComponent { }

    public enum TiMedicationCategory { }

    public enum TiMedicationType { }

    public enum TiNormSize { }

    public enum TiPayment { }

    public enum TiPinOperationResult { }

    public enum TiPinStatus { }

    public enum TiPractitionerIdentifierType { }

    public enum TiQualificationType { }

    public enum TiValidationErrorType { }

    public enum TiWop { }
}
