/*
 * Patient entity that extends TiErpPatient with an Active flag and offers a constructor that
 * copies a TiErpPatient into it. Nested insurance, period and address data are copied into new
 * objects rather than shared, so later edits to the copy leave the source untouched.
 */
using Newtonsoft.Json;

namespace DalteRen.Ti.Entities
{
    /// <summary>
    ///     Repräsentation von Patientendaten, die nicht im DMP-Register verzeichnet, also nicht in der Telematik-Infrastruktur
    ///     gespeichert sind.
    /// </summary>
    public sealed class TiTransientPatient : TiErpPatient
    {
        /// <summary>
        ///     Gibt an, ob der Datensatz aktiv oder inaktiv ist.
        /// </summary>
        [JsonProperty("active")]
        public bool Active { get; set; }

        public TiTransientPatient()
        {
            
        }

        /// <summary>
        /// Active is not copied and stays false; a null source throws at the first property read.
        /// </summary>
        public TiTransientPatient(TiErpPatient tiErpPatient)
        {
            InsurantId = tiErpPatient.InsurantId;
            Gender = tiErpPatient.Gender;
            Title = tiErpPatient.Title;
            FirstName = tiErpPatient.FirstName;
            LastName = tiErpPatient.LastName;
            NameSuffix = tiErpPatient.NameSuffix;
            NamePrefixWord = tiErpPatient.NamePrefixWord;
            DateOfBirth = tiErpPatient.DateOfBirth;
            IdentifierType = tiErpPatient.IdentifierType;
            // Without source insurance data InsuranceInformation stays unset; otherwise the listed
            // fields are copied into a new object.
            if (tiErpPatient.InsuranceInformation != null)
            {
                InsuranceInformation = new TiInsuranceInformation
                {
                    Iknr = tiErpPatient.InsuranceInformation.Iknr,
                    InsuranceName = tiErpPatient.InsuranceInformation.InsuranceName,
                    Bpg = tiErpPatient.InsuranceInformation.Bpg,
                    Dmp = tiErpPatient.InsuranceInformation.Dmp,
                    InsuranceType = tiErpPatient.InsuranceInformation.InsuranceType,
                    InsuranceProvider = tiErpPatient.InsuranceInformation.InsuranceProvider,
                    Wop = tiErpPatient.InsuranceInformation.Wop,
                    Payment = tiErpPatient.InsuranceInformation.Payment
                };
                // Matches only a non-null period with at least one bound set. For example, Start
                // set and End null copies the period, while both bounds null, or no period at all,
                // leaves InsuranceDate null instead of an empty TiPeriod.
                if (tiErpPatient.InsuranceInformation.InsuranceDate is { Start: not null } or { End: not null })
                {
                    InsuranceInformation.InsuranceDate = new TiPeriod
                    {
                        Start = tiErpPatient.InsuranceInformation.InsuranceDate.Start,
                        End = tiErpPatient.InsuranceInformation.InsuranceDate.End
                    };
                }
            }

            // As with insurance, a missing source address leaves Address null rather than an empty
            // TiAddress.
            if (tiErpPatient.Address != null)
            {
                Address = new TiAddress
                {
                    Street = tiErpPatient.Address?.Street,
                    AddressSuffix = tiErpPatient.Address?.AddressSuffix,
                    HouseNumber = tiErpPatient.Address?.HouseNumber,
                    ZipCode = tiErpPatient.Address?.ZipCode,
                    City = tiErpPatient.Address?.City,
                    LandCode = tiErpPatient.Address?.LandCode
                };
            }
        }
    }
}
