/*
 * Metadata record with a certification status, code page, country and language codes, a name, a
 * long PRINTINGDATE and a version string; the code page is only stored here and is not used to
 * decode text.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProIdentification : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProIdentification>("");

        public string CERTIFICATIONSTATUS { get; set; }
        public int? CODEPAGE { get; set; }
        public string COUNTRYCODE { get; set; }
        public string IDENTIFICATIONNAME { get; set; }
        public string LANGUAGECODE { get; set; }
        public long? PRINTINGDATE { get; set; }
        public string VERSION { get; set; }
    }
}
