/*
 * Plain data holder with nullable age bounds, a title, text, file name, sort name, regulation type
 * code and limitation; the debugger shows an instance by its TITLE.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProAmr : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProAmr>("TITLE = {0}", TITLE);

        /// <summary>
        /// AGEFROM and AGETO are both int?, so either bound can be missing, and this class does not
        /// enforce any order between them.
        /// </summary>
        public int? AGEFROM { get; set; }
        public int? AGETO { get; set; }
        public string FILENAME { get; set; }
        public string NAME_SORT { get; set; }
        public string TEXT { get; set; }
        public string TITLE { get; set; }
        public string REGULATIONTYPECODE { get; set; }
        public string LIMITATION { get; set; }
    }
}
