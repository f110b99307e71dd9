/*
 * Describes a document by nullable ID, name, type code and a long VALIDFROM, with a list of
 * categories. Each category carries a category code, a group code, a name, a sort name and content
 * text.
 */
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProDocumentCategory : ProEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProDocumentCategory>("NAME = {0}", new QuotedString(NAME));

        public string DOCUMENTCATEGORYCODE { get; set; }
        public string DOCUMENTCATEGORYGROUPCODE { get; set; }
        public string NAME { get; set; }
        public string NAME_SORT { get; set; }
        /// <summary>
        /// Content travels inside each category object, so repeated categories repeat their
        /// content.
        /// </summary>
        public string CONTENT { get; set; }
    }

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProDocument : ProEntity
    {
        /// <summary>
        /// CATEGORY_LIST?.Length makes a null list show as a null count instead of throwing while
        /// debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProDocument>("ID = {0}, NAME = {1}, Categories: {2}", ID, new QuotedString(NAME), CATEGORY_LIST?.Length);

        public int? ID { get; set; }
        public string NAME { get; set; }
        public string DOCUMENTTYPECODE { get; set; }
        public ProDocumentCategory[] CATEGORY_LIST { get; set; }
        /// <summary>
        /// A raw long value; this class does not convert it.
        /// </summary>
        public long? VALIDFROM { get; set; }

    }
}
