/*
 * Holds the author details of a medication plan as nine string fields: a name, contact data, a
 * street address and the Lanr, PharmacyIdf and ClinicIK identifiers. Setters store values through
 * the inherited Set helper. Wellform rewrites each of the nine strings by passing it through the
 * inherited WellformString and assigning the result back through its property. Nothing is
 * normalized on assignment, so a caller must call Wellform explicitly once the fields are filled.
 */
namespace DalteRen.DataService.Entities
{
    using global::System;
    using global::System.Diagnostics;
    using GalsavanFramework;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanMedPlanAuthor : Entity
    {
        private string _Name;
        private string _Email;
        private string _Phone;
        private string _Street;
        private string _ZipCode;
        private string _City;
        /// <summary>
        /// The three identifier fields are plain strings, and this class applies no format checks
        /// to them.
        /// </summary>
        private string _Lanr;
        private string _PharmacyIdf;
        private string _ClinicIK;

        /// <summary>
        /// Called without format arguments, like the other plan sections.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanMedPlanAuthor>();

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                Set(ref _Name, value);
            }
        }

        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                Set(ref _Email, value);
            }
        }

        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                Set(ref _Phone, value);
            }
        }

        public string Street
        {
            get
            {
                return _Street;
            }
            set
            {
                Set(ref _Street, value);
            }
        }

        public string ZipCode
        {
            get
            {
                return _ZipCode;
            }
            set
            {
                Set(ref _ZipCode, value);
            }
        }

        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                Set(ref _City, value);
            }
        }

        public string Lanr
        {
            get
            {
                return _Lanr;
            }
            set
            {
                Set(ref _Lanr, value);
            }
        }

        public string PharmacyIdf
        {
            get
            {
                return _PharmacyIdf;
            }
            set
            {
                Set(ref _PharmacyIdf, value);
            }
        }

        public string ClinicIK
        {
            get
            {
                return _ClinicIK;
            }
            set
            {
                Set(ref _ClinicIK, value);
            }
        }

        /// <summary>
        /// Processes all nine string properties and nothing else. Each result goes back through its
        /// setter, so it passes through Set just like a normal assignment. Calling the method again
        /// feeds the already processed values through WellformString a second time.
        /// </summary>
        public void Wellform()
        {
            Name = WellformString(Name);
            Email = WellformString(Email);
            Phone = WellformString(Phone);
            Street = WellformString(Street);
            ZipCode = WellformString(ZipCode);
            City = WellformString(City);
            Lanr = WellformString(Lanr);
            PharmacyIdf = WellformString(PharmacyIdf);
            ClinicIK = WellformString(ClinicIK);
        }
    }
}
