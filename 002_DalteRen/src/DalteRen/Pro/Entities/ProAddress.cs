/*
 * Holds one postal address as settable properties: street and number, zip and city, a separate
 * post-office-box number, zip and city, a country code, and the contacts that belong to the
 * address.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProAddress : ProEntity
    {
        /// <summary>
        /// DebuggerBrowsable Never hides this helper from the debugger's member list, and the
        /// class-level DebuggerDisplay with nq shows its text without surrounding quotes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProAddress>("");

        public string CITY { get; set; }
        public string COUNTRYCODE { get; set; }
        public string POBCITY { get; set; }
        public string POBNUMBER { get; set; }
        public string POBZIP { get; set; }
        public string STREET { get; set; }
        public string STREETNUMBER { get; set; }
        public string ZIP { get; set; }
        /// <summary>
        /// May be null or empty; nothing in this class creates the array.
        /// </summary>
        public ProContact[] CONTACT_LIST { get; set; }
    }
}
