/*
 * Turns short string codes into the program's Galsavan enum values, with one static method per
 * code family and no shared state, so the methods can be called in any order. Each method is a
 * single switch expression that compares the whole string exactly and case-sensitively, and sends
 * anything unmatched to a fallback member. Methods returning a nullable enum give null for a null
 * code, so callers can tell missing data apart from an unrecognised code, which gets the fallback.
 * Methods returning a plain enum send null to the fallback too.
 */
using DalteRen.DataService.Enums;

namespace DalteRen.DataService.Converters
{
    internal static class ProEnumConverter
    {
        /// <summary>
        /// Null is not listed, so it falls to the discard and gives Unknown, just like an unlisted
        /// code such as "4".
        /// </summary>
        public static GalsavanDispensingType DispensingType(string dispensingTypeCode)
        {
            return dispensingTypeCode switch
            {
                "0" => GalsavanDispensingType.Free,
                "1" => GalsavanDispensingType.Pharmacy,
                "2" => GalsavanDispensingType.Prescription,
                "3" => GalsavanDispensingType.Narcotic,
                _ => GalsavanDispensingType.Unknown
            };
        }

        /// <summary>
        /// Both "N" and a null code give null, while "0" gives NoTherapeuticalConformity, so a
        /// missing norm size differs from one without therapeutic conformity. Any other code, for
        /// example "5" or a lowercase "a", gives Unknown.
        /// </summary>
        public static GalsavanPackageNormSize? PackageNormSize(string normSizeCode)
        {
            return normSizeCode switch
            {
                "1" => GalsavanPackageNormSize.N1,
                "2" => GalsavanPackageNormSize.N2,
                "3" => GalsavanPackageNormSize.N3,
                "A" => GalsavanPackageNormSize.ClinicalPackage,
                "0" => GalsavanPackageNormSize.NoTherapeuticalConformity,
                "N" => null,
                null => null,
                _ => GalsavanPackageNormSize.Unknown
            };
        }

        /// <summary>
        /// Only uppercase letters match, so "n" gives Unknown rather than OnMarket. Null gives
        /// null, meaning no status was supplied.
        /// </summary>
        public static GalsavanSalesStatus? SalesStatus(string salesStatusCode)
        {
            return salesStatusCode switch
            {
                "N" => GalsavanSalesStatus.OnMarket,
                "F" => GalsavanSalesStatus.OffMarket,
                "R" => GalsavanSalesStatus.Recalled,
                "Z" => GalsavanSalesStatus.Withdrawn,
                "D" => GalsavanSalesStatus.Discontinued,
                null => null,
                _ => GalsavanSalesStatus.Unknown
            };
        }

        /// <summary>
        /// Null gives null, while any other unlisted letter, including a lowercase "e", gives
        /// Unknown.
        /// </summary>
        public static GalsavanDivisibilityType? DivisibilityType(string divisibilityTypeCode)
        {
            return divisibilityTypeCode switch
            {
                "E" => GalsavanDivisibilityType.Equal,
                "S" => GalsavanDivisibilityType.Swallow,
                null => null,
                _ => GalsavanDivisibilityType.Unknown
            };
        }

        /// <summary>
        /// The result is not nullable, so a null code gives Unknown, the same as an unlisted letter
        /// such as "D".
        /// </summary>
        public static GalsavanMoleculeType MoleculeType(string moleculeTypeCode)
        {
            return moleculeTypeCode switch
            {
                "A" => GalsavanMoleculeType.Active,
                "B" => GalsavanMoleculeType.BE,
                "C" => GalsavanMoleculeType.Color,
                "E" => GalsavanMoleculeType.Equivalence,
                "I" => GalsavanMoleculeType.Inactive,
                "N" => GalsavanMoleculeType.Ingredient,
                "O" => GalsavanMoleculeType.Conservation,
                "R" => GalsavanMoleculeType.Corresponding,
                "X" => GalsavanMoleculeType.Extract,
                _ => GalsavanMoleculeType.Unknown
            };
        }

        /// <summary>
        /// The code is matched as text, not parsed as a number, so "01" or " 1" give Unknown rather
        /// than Amr1.
        /// </summary>
        public static GalsavanAmrType AmrType(string regulationTypeCode)
        {
            return regulationTypeCode switch
            {
                "1" => GalsavanAmrType.Amr1,
                "3" => GalsavanAmrType.Amr3,
                "4" => GalsavanAmrType.Amr4,
                "5" => GalsavanAmrType.Amr5,
                "7" => GalsavanAmrType.Amr7,
                "12" => GalsavanAmrType.Amr12,
                "101" => GalsavanAmrType.PraxisBes, // Fake AMR für die Praxisbesonderheiten
                _ => GalsavanAmrType.Unknown
            };
        }

        /// <summary>
        /// Only the exact text "DISCOUNT130B" is recognised. Every other value, including null and
        /// other casings, gives Unknown.
        /// </summary>
        public static GalsavanPriceType PriceType(string priceType)
        {
            return priceType switch
            {
                "DISCOUNT130B" => GalsavanPriceType.Discount130B,
                _ => GalsavanPriceType.Unknown
            };
        }

        public static GalsavanContactType ContactType(string contactTypeCode)
        {
            return contactTypeCode switch
            {
                "N" => GalsavanContactType.PhoneEmergency,
                "T" => GalsavanContactType.Phone,
                "F" => GalsavanContactType.Fax,
                "E" => GalsavanContactType.Email,
                "I" => GalsavanContactType.Internet,
                "X" => GalsavanContactType.Telex,
                _ => GalsavanContactType.Unknown
            };
        }

        /// <summary>
        /// "X" explicitly gives Unknown, while null or any unlisted code gives None. A caller can
        /// therefore read Unknown as a supplied code and None as no usable code.
        /// </summary>
        public static GalsavanMedPlanPatientGender MedPlanPatientGender(string planPatientGender)
        {
            return planPatientGender switch
            {
                "M" => GalsavanMedPlanPatientGender.Male,
                "W" => GalsavanMedPlanPatientGender.Female,
                "D" => GalsavanMedPlanPatientGender.Diverse,
                "X" => GalsavanMedPlanPatientGender.Unknown,
                _ => GalsavanMedPlanPatientGender.None
            };
        }
        
        /// <summary>
        /// Only the exact uppercase keywords match, so "Heading" or null give Unknown. "HEADING"
        /// maps to the Header member.
        /// </summary>
        public static GalsavanMedPlanBlockEntryType MedPlanBlockEntryType(string medPlanBlockEntryType)
        {
            return medPlanBlockEntryType switch
            {
                "LABELEDDRUG" => GalsavanMedPlanBlockEntryType.LabeledDrug,
                "ACTIVESUBSTANCE" => GalsavanMedPlanBlockEntryType.ActiveSubstance,
                "PRESCRIPTION" => GalsavanMedPlanBlockEntryType.Prescription,
                "HEADING" => GalsavanMedPlanBlockEntryType.Header,
                "FREETEXT" => GalsavanMedPlanBlockEntryType.FreeText,
                _ => GalsavanMedPlanBlockEntryType.Unknown
            };
        }

        /// <summary>
        /// The keys are case-sensitive colour words, and an unlisted word or null gives None rather
        /// than an Unknown member.
        /// </summary>
        public static GalsavanWeldelorCategory WeldelorCategory(string weldelorCategory)
        {
            return weldelorCategory switch
            {
                "Gruen" => GalsavanWeldelorCategory.Green,
                "GruenBerechnet" => GalsavanWeldelorCategory.GreenCalculate,
                "Blau" => GalsavanWeldelorCategory.Blue,
                "Orange" => GalsavanWeldelorCategory.Orange,
                "Rot" => GalsavanWeldelorCategory.Red,
                _ => GalsavanWeldelorCategory.None
            };
        }


        /// <summary>
        /// There is no Unknown member here: null, "12" and every other unlisted code give
        /// ProNoAlternatives. A caller cannot tell such a code apart from a genuine no-alternatives
        /// status.
        /// </summary>
        public static GalsavanRmStatusCode RmStatusCode(string rmStatusCode)
        {
            return rmStatusCode switch
            {
                "0" => GalsavanRmStatusCode.NnOk,
                "1" => GalsavanRmStatusCode.NnAlternativeNorm,
                "2" => GalsavanRmStatusCode.NnAlternativeNonNorm,
                "3" => GalsavanRmStatusCode.NnAlternativeNormNonNorm,
                "4" => GalsavanRmStatusCode.NxOk,
                "5" => GalsavanRmStatusCode.NxAlternativeNorm,
                "6" => GalsavanRmStatusCode.NxAlternativeNonNorm,
                "7" => GalsavanRmStatusCode.NxAlternativeNormNonNorm,
                "8" => GalsavanRmStatusCode.ClinicNotOk,
                "9" => GalsavanRmStatusCode.ClinicAlternativeNorm,
                "10" => GalsavanRmStatusCode.ClinicAlternativeNonNorm,
                "11" => GalsavanRmStatusCode.ClinicAlternativeNormNonNorm,
                _ => GalsavanRmStatusCode.ProNoAlternatives
            };
        }
    }
}
