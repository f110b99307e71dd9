/*
 * Describes one entry of ProArv.DOCUMENT_LIST by display name, file name and a nullable
 * SEQUENCEID; nothing here sorts entries by SEQUENCEID.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProArvDocument : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProArvDocument>("NAME = {0}, FILENAME = {1}", new QuotedString(NAME), new QuotedString(FILENAME));

        public string NAME { get; set; }
        public string FILENAME { get; set; }
        public int? SEQUENCEID { get; set; }
    }
}
