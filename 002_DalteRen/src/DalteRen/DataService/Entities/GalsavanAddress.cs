/*
 * Holds a postal address as string fields for a street location and for a separate post-office-box
 * location (PobNumber, PobZipCode, PobCity), plus a collection of GalsavanContact entries. Each
 * setter stores its value through the Set(ref field, value) helper inherited from Entity instead
 * of assigning the field directly, so whatever Set does applies to every property alike. The
 * constructor creates an empty Contacts collection, so a new address never starts with Contacts
 * null.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using ValbeRia.Entities;

    /// <summary>
    /// The debugger shows the DebuggerDisplay property's text in place of the object, and nq drops
    /// the surrounding quotes.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanAddress : Entity
    {
        private string _Street;
        private string _StreetNumber;
        private string _ZipCode;
        private string _City;
        private string _CountryCode;
        private string _PobNumber;
        private string _PobZipCode;
        private string _PobCity;
        private GalsavanContactCollection _Contacts;

        /// <summary>
        /// Hidden from the debugger's member list so it only feeds the attribute above; no format
        /// arguments are passed, unlike the entities that show an Id or a Name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanAddress>();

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

        public string StreetNumber
        {
            get
            {
                return _StreetNumber;
            }
            set
            {
                Set(ref _StreetNumber, value);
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

        public string CountryCode
        {
            get
            {
                return _CountryCode;
            }
            set
            {
                Set(ref _CountryCode, value);
            }
        }

        public string PobNumber
        {
            get
            {
                return _PobNumber;
            }
            set
            {
                Set(ref _PobNumber, value);
            }
        }

        public string PobZipCode
        {
            get
            {
                return _PobZipCode;
            }
            set
            {
                Set(ref _PobZipCode, value);
            }
        }

        public string PobCity
        {
            get
            {
                return _PobCity;
            }
            set
            {
                Set(ref _PobCity, value);
            }
        }

        public GalsavanContactCollection Contacts
        {
            get
            {
                return _Contacts;
            }
            set
            {
                Set(ref _Contacts, value);
            }
        }

        /// <summary>
        /// Assigns through the property, so the new collection also goes through Set; the public
        /// setter still lets a caller replace the collection or set it to null later.
        /// </summary>
        public GalsavanAddress()
        {
            Contacts = new GalsavanContactCollection();
        }
    }
}
