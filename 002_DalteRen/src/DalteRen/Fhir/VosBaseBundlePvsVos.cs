/*
 * Merges one prescription bundle, held as either a Stu3 or an R4 object model, into a single
 * read-only view of its insurance, organization and practitioner data. Callers set one or both
 * bundle properties, and every getter then reads the live objects through null-conditional chains,
 * so there is no cached state and no required call order. Most getters take the Stu3 value first
 * and fall back to R4 only when the Stu3 chain gives null, so with both bundles set a caller can
 * get values from both sources mixed together. Some fields exist in only one model and return null
 * for the other.
 */
using Newtonsoft.Json.Linq;

using System;

using DalteRen.Ti.Enums;

using GalsavanFramework;
using GalsavanFramework.Extensions;

using ValbeRia.Fhir.Entities;
using ValbeRia.Fhir.Entities.R4.Helper;

namespace DalteRen.Fhir {
    /// <summary>
    /// Read-only adapter over two optional bundle models. Getters never throw on a missing bundle
    /// or missing sub-object unless noted, and return null or a default value instead.
    /// </summary>
    public class VosBaseBundlePvsVos {

        #region Stu3

        /// <summary>
        /// Source for Stu3 data. If this is set, it takes priority in nearly every merged getter
        /// below.
        /// </summary>
        public ValbeRia.Fhir.Entities.Stu3.VosBundlePvsVos Stu3VosBundlePvsVos {
            get;
            set;
        }

        #endregion

        #region R4

        /// <summary>
        /// Source for R4 data. It is consulted when the Stu3 chain yields null, and it is the only
        /// source for Telematik IDs, ZANR and ASV team numbers.
        /// </summary>
        public ValbeRia.Fhir.Entities.R4.VosBundlePvsVos R4VosBundlePvsVos {
            get;
            set;
        }

        #endregion

        #region common bundle info                

        /// <summary>
        /// True only when neither bundle is set. A bundle that is set but has no content still
        /// counts as not empty.
        /// </summary>
        public bool IsEmpty {
            get {
                return Stu3VosBundlePvsVos == null && R4VosBundlePvsVos == null;
            }
        }


        /// <summary>
        /// Checks only whether a responsible practitioner object exists in either bundle, not
        /// whether any of its fields are filled.
        /// </summary>
        public bool HasPractitionerResponsible {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible != null || R4VosBundlePvsVos?.VosPractitionerResponsible != null;
            }
        }

        /// <summary>
        /// Built on the merged getter, so an empty joined first-name string counts as absent, just
        /// like null.
        /// </summary>
        public bool HasPractitionerResponsibleHumanNameFirstNames {
            get {
                return !PractitionerResponsibleHumanNameFirstNames.IsNullOrEmpty();
            }
        }

        public bool HasPractitionerResponsibleHumanNameLastName {
            get {
                return !PractitionerResponsibleHumanNameLastName.IsNullOrEmpty();
            }
        }

        /// <summary>
        /// True for any Stu3 identifier type other than None, but for R4 only when the type is Lanr
        /// or Zanr, because the type getter filters R4 values that way.
        /// </summary>
        public bool HasPractitionerResponsibleIdentifierType {
            get {
                return PractitionerResponsibleIdentifierType != VosPractitionerIdentifierType.None;
            }
        }

        public bool HasPractitionerResponsibleQualificationJobTitle {
            get {
                return !PractitionerResponsibleQualificationJobTitle.IsNullOrEmpty();
            }
        }

        #endregion

        #region insurance info

        /// <summary>
        /// Stu3 supplies the payor display name and R4 supplies IkName, so the two models feed this
        /// one field from differently named sources.
        /// </summary>
        public string InsuranceCompanyName {
            get {
                return Stu3VosBundlePvsVos?.VosCoverage?.PayorDisplayName ?? R4VosBundlePvsVos?.VosCoverage?.IkName;
            }
        }

        /// <summary>
        /// Only the Stu3 coverage carries a start date, so an R4-only bundle always gives null
        /// here.
        /// </summary>
        public DateTime? InsuranceStartDate {
            get {
                return Stu3VosBundlePvsVos?.VosCoverage?.InsuranceStartDate;
            }
        }

        /// <summary>
        /// The R4 end date is stored in another type and converted with AsDate. The Stu3 value, if
        /// not null, is used without conversion.
        /// </summary>
        public DateTime? InsuranceEndDate {
            get {
                return Stu3VosBundlePvsVos?.VosCoverage?.InsuranceEndDate ?? R4VosBundlePvsVos?.VosCoverage?.InsuranceEndDate?.AsDate();
            }
        }

        #endregion

        #region organization info

        /// <summary>
        /// Returns the first non-null value in this order: Stu3 BSNR, R4 Institutionskennzeichen,
        /// R4 Standortnummer, then the generic R4 identifier. For example, an R4 organization with
        /// both an Institutionskennzeichen and a Standortnummer yields the Institutionskennzeichen.
        /// </summary>
        public string OrganzationIdentifier {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Bsnr ??
                    R4VosBundlePvsVos?.VosOrganization?.Institutionskennzeichen ??
                    R4VosBundlePvsVos?.VosOrganization?.Standortnummer ??
                    R4VosBundlePvsVos?.VosOrganization?.OrganizationIdentifier;
            }
        }

        /// <summary>
        /// The type comes only from the R4 organization's OrganizationIdentifierType, not from
        /// whichever value OrganzationIdentifier picked. A Stu3-only bundle, a missing R4
        /// organization or an unmapped enum value all give Bsnr.
        /// </summary>
        public TiOrganizationIdentifierType OrganzationIdentifierType {
            get {
                if (R4VosBundlePvsVos?.VosOrganization != null) {
                    switch (R4VosBundlePvsVos.VosOrganization.OrganizationIdentifierType) {
                        case VosOrganizationIdentifierType.BSNR:
                            return TiOrganizationIdentifierType.Bsnr;
                        case VosOrganizationIdentifierType.IKNR:
                            return TiOrganizationIdentifierType.Iknr;
                        case VosOrganizationIdentifierType.KZVA:
                            return TiOrganizationIdentifierType.Kzva;
                        case VosOrganizationIdentifierType.KSN:
                            return TiOrganizationIdentifierType.Ksn;
                    }
                }
                return TiOrganizationIdentifierType.Bsnr;
            }
        }

        public string OrganizationName {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Name ?? R4VosBundlePvsVos?.VosOrganization?.Name;
            }
        }

        public string OrganizationStreet {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Address?.Street ?? R4VosBundlePvsVos?.VosOrganization?.Address?.Street;
            }
        }

        public string OrganizationHouseNumber {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Address?.HouseNumber ?? R4VosBundlePvsVos?.VosOrganization?.Address?.HouseNumber;
            }
        }

        public string OrganizationAddressSuffix {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Address?.AddressSuffix ?? R4VosBundlePvsVos?.VosOrganization?.Address?.AddressSuffix;
            }
        }

        public string OrganizationZipCode {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Address?.ZipCode ?? R4VosBundlePvsVos?.VosOrganization?.Address?.ZipCode;
            }
        }

        public string OrganizationCity {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Address?.City ?? R4VosBundlePvsVos?.VosOrganization?.Address?.City;
            }
        }

        /// <summary>
        /// Codes matching null, "DE" or "de" are normalised to "D", and any other code passes
        /// through. The Stu3 side yields null when its address is missing, which lets R4 decide.
        /// The R4 side treats a missing chain as a null code, so with no Stu3 address and no R4
        /// address (or no bundles at all) the result is "D" rather than null.
        /// </summary>
        public string OrganizationCountryCode {
            get {
                var countryStu3 = Stu3VosBundlePvsVos?.VosOrganization?.Address == null ? null : (Stu3VosBundlePvsVos.VosOrganization.Address.CountryCode).EqualsAny(null, "DE", "de") ? "D" : Stu3VosBundlePvsVos.VosOrganization.Address.CountryCode;
                var countryR4 = (R4VosBundlePvsVos?.VosOrganization?.Address?.CountryCode).EqualsAny(null, "DE", "de") ? "D" : R4VosBundlePvsVos?.VosOrganization?.Address?.CountryCode;

                return countryStu3 ?? countryR4;
            }
        }

        public string OrganizationPhone {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Phone ?? R4VosBundlePvsVos?.VosOrganization?.Phone;
            }
        }

        public string OrganizationFax {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Fax ?? R4VosBundlePvsVos?.VosOrganization?.Fax;
            }
        }
        public string OrganizationEmail {
            get {
                return Stu3VosBundlePvsVos?.VosOrganization?.Email ?? R4VosBundlePvsVos?.VosOrganization?.Email;
            }
        }

        /// <summary>
        /// Telematik ID exists only in the R4 organization model, so Stu3-only bundles return null.
        /// </summary>
        public string OrganizationTelematikId {
            get {
                return R4VosBundlePvsVos?.VosOrganization?.TelematikId;
            }
        }

        #endregion

        #region practitioner responsible info



        /// <summary>
        /// The identifier chosen depends on the merged identifier type. Lanr reads Stu3 first, then
        /// R4. Zanr reads R4 only. Any other type, including None, returns null even if an LANR
        /// value is present.
        /// </summary>
        public string PractitionerResponsibleIdentifier {
            get {
                if (PractitionerResponsibleIdentifierType == VosPractitionerIdentifierType.Lanr) {
                    return Stu3VosBundlePvsVos?.VosPractitionerResponsible.Lanr ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.Lanr;
                } else if (PractitionerResponsibleIdentifierType == VosPractitionerIdentifierType.Zanr) {
                    return R4VosBundlePvsVos?.VosPractitionerResponsible?.Zanr;
                }
                return null;
            }
        }

        /// <summary>
        /// A Stu3 responsible practitioner wins whenever it exists, and its type is returned
        /// unfiltered. An R4 type is accepted only if it is Lanr or Zanr. Otherwise the result is
        /// None, which also makes HasPractitionerResponsibleIdentifierType false.
        /// </summary>
        public VosPractitionerIdentifierType PractitionerResponsibleIdentifierType {
            get {
                if (Stu3VosBundlePvsVos?.VosPractitionerResponsible != null) {
                    return Stu3VosBundlePvsVos.VosPractitionerResponsible.IdentifierType;
                } else if (R4VosBundlePvsVos?.VosPractitionerResponsible?.IdentifierType.EqualsAny(VosPractitionerIdentifierType.Lanr, VosPractitionerIdentifierType.Zanr) == true) {
                    return R4VosBundlePvsVos.VosPractitionerResponsible.IdentifierType;
                }
                return VosPractitionerIdentifierType.None;
            }
        }

        public string PractitionerResponsibleHumanNameTitle {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.Title ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.Title;
            }
        }

        /// <summary>
        /// First names are joined into one string by AsString with a single space as separator. For
        /// example, two first names become one space-separated value. Null is returned only when
        /// neither model has a FirstNames collection.
        /// </summary>
        public string PractitionerResponsibleHumanNameFirstNames {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.FirstNames?.AsString(" ") ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.FirstNames?.AsString(" ");
            }
        }

        public string PractitionerResponsibleHumanNameLastName {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.LastName ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.LastName;
            }
        }

        /// <summary>
        /// Stu3 calls this field Suffix and R4 calls it NameAddition. Both are mapped to the same
        /// merged value.
        /// </summary>
        public string PractitionerResponsibleHumanNameSuffix {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.Suffix ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.NameAddition;
            }
        }

        public string PractitionerResponsibleHumanNamePrefixWord {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.PrefixWord ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.HumanName?.PrefixWord;
            }
        }

        /// <summary>
        /// A Stu3 qualification is used only if it is one of the five listed types, otherwise R4 is
        /// checked against the same list. For example, a Stu3 type outside the list with no R4
        /// practitioner falls through to the KBV default, so this getter never reports a missing
        /// qualification.
        /// </summary>
        public VosPractitionerQualificationType PractitionerResponsibleQualificationType {
            get {
                if (Stu3VosBundlePvsVos?.VosPractitionerResponsible?.QualificationType.EqualsAny(VosPractitionerQualificationType.KBV, VosPractitionerQualificationType.ASV, VosPractitionerQualificationType.INT, VosPractitionerQualificationType.Apothecary, VosPractitionerQualificationType.Erkunden) == true) {
                    return Stu3VosBundlePvsVos.VosPractitionerResponsible.QualificationType;
                } else if (R4VosBundlePvsVos?.VosPractitionerResponsible?.QualificationType.EqualsAny(VosPractitionerQualificationType.KBV, VosPractitionerQualificationType.ASV, VosPractitionerQualificationType.INT, VosPractitionerQualificationType.Apothecary, VosPractitionerQualificationType.Erkunden) == true) {
                    return R4VosBundlePvsVos.VosPractitionerResponsible.QualificationType;
                }
                return VosPractitionerQualificationType.KBV;
            }
        }

        public string PractitionerResponsibleQualificationJobTitle {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerResponsible?.QualificationJobTitle ?? R4VosBundlePvsVos?.VosPractitionerResponsible?.QualificationJobTitle;
            }
        }

        /// <summary>
        /// ASV team number and Telematik ID are read only from the R4 practitioner and are null for
        /// Stu3-only bundles.
        /// </summary>
        public string PractitionerResponsibleQualificationASVTeamNumber {
            get {
                return R4VosBundlePvsVos?.VosPractitionerResponsible?.QualificationASVTeamNumber;
            }
        }

        public string PractitionerResponsibleTelematikID {
            get {
                return R4VosBundlePvsVos?.VosPractitionerResponsible?.TelematikID;
            }
        }



        #endregion

        #region practitioner issuing info

        /// <summary>
        /// Mirrors the responsible-practitioner logic for the issuing practitioner. LANR falls back
        /// from Stu3 to R4, ZANR is R4 only, and other types give null.
        /// </summary>
        public string PractitionerIssuingIdentifier {
            get {
                if (PractitionerIssuingIdentifierType == VosPractitionerIdentifierType.Lanr) {
                    return Stu3VosBundlePvsVos?.VosPractitionerIssuing.Lanr ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.Lanr;
                } else if (PractitionerIssuingIdentifierType == VosPractitionerIdentifierType.Zanr) {
                    return R4VosBundlePvsVos?.VosPractitionerIssuing?.Zanr;
                }
                return null;
            }
        }

        /// <summary>
        /// Same rule as the responsible type. Any existing Stu3 issuing practitioner decides, with
        /// no filtering, while R4 counts only for Lanr or Zanr, and the fallback is None.
        /// </summary>
        public VosPractitionerIdentifierType PractitionerIssuingIdentifierType {
            get {
                if (Stu3VosBundlePvsVos?.VosPractitionerIssuing != null) {
                    return Stu3VosBundlePvsVos.VosPractitionerIssuing.IdentifierType;
                } else if (R4VosBundlePvsVos?.VosPractitionerIssuing?.IdentifierType.EqualsAny(VosPractitionerIdentifierType.Lanr, VosPractitionerIdentifierType.Zanr) == true) {
                    return R4VosBundlePvsVos.VosPractitionerIssuing.IdentifierType;
                }
                return VosPractitionerIdentifierType.None;
            }
        }

        public string PractitionerIssuingHumanNameTitle {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.Title ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.Title;
            }
        }

        /// <summary>
        /// Joined with a single space, like the responsible practitioner's first names, preferring
        /// Stu3 over R4.
        /// </summary>
        public string PractitionerIssuingHumanNameFirstNames {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.FirstNames?.AsString(" ") ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.FirstNames?.AsString(" ");
            }
        }

        public string PractitionerIssuingHumanNameLastName {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.LastName ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.LastName;
            }
        }

        /// <summary>
        /// Maps Stu3 Suffix and R4 NameAddition onto one value.
        /// </summary>
        public string PractitionerIssuingHumanNameSuffix {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.Suffix ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.NameAddition;
            }
        }

        public string PractitionerIssuingHumanNamePrefixWord {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.PrefixWord ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.HumanName?.PrefixWord;
            }
        }

        /// <summary>
        /// Accepts only the five listed qualification types from Stu3, then from R4, and otherwise
        /// defaults to KBV, so callers cannot tell a real KBV value from a missing one.
        /// </summary>
        public VosPractitionerQualificationType PractitionerIssuingQualificationType {
            get {
                if (Stu3VosBundlePvsVos?.VosPractitionerIssuing?.QualificationType.EqualsAny(VosPractitionerQualificationType.KBV, VosPractitionerQualificationType.ASV, VosPractitionerQualificationType.INT, VosPractitionerQualificationType.Apothecary, VosPractitionerQualificationType.Erkunden) == true) {
                    return Stu3VosBundlePvsVos.VosPractitionerIssuing.QualificationType;
                } else if (R4VosBundlePvsVos?.VosPractitionerIssuing?.QualificationType.EqualsAny(VosPractitionerQualificationType.KBV, VosPractitionerQualificationType.ASV, VosPractitionerQualificationType.INT, VosPractitionerQualificationType.Apothecary, VosPractitionerQualificationType.Erkunden) == true) {
                    return R4VosBundlePvsVos.VosPractitionerIssuing.QualificationType;
                }
                return VosPractitionerQualificationType.KBV;
            }
        }

        public string PractitionerIssuingQualificationJobTitle {
            get {
                return Stu3VosBundlePvsVos?.VosPractitionerIssuing?.QualificationJobTitle ?? R4VosBundlePvsVos?.VosPractitionerIssuing?.QualificationJobTitle;
            }
        }

        /// <summary>
        /// R4-only field. It is null whenever the issuing practitioner comes only from a Stu3
        /// bundle.
        /// </summary>
        public string PractitionerIssuingQualificationASVTeamNumber {
            get {
                return R4VosBundlePvsVos?.VosPractitionerIssuing?.QualificationASVTeamNumber;
            }
        }

        /// <summary>
        /// R4-only Telematik ID of the issuing practitioner. It is null for Stu3-only bundles.
        /// </summary>
        public string PractitionerIssuingTelematikID {
            get {
                return R4VosBundlePvsVos?.VosPractitionerIssuing?.TelematikID;
            }
        }

        #endregion
    }
}
