/*
 * One named category of a document together with its Content text. Both are kept through the
 * inherited Set helper and start null, since no constructor sets them.
 */
namespace DalteRen.DataService.Entities
{
    using global::System;
    using global::System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanDocumentCategory : Entity
    {
        private string _Name;
        /// <summary>
        /// Typed as String, which is the same System.String as the string used for Name.
        /// </summary>
        private String _Content;

        /// <summary>
        /// Only the quoted Name is shown; Content is left out of the debugger text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanDocumentCategory>("Name = {0}", new QuotedString(Name));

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

        public String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                Set(ref _Content, value);
            }
        }
    }
}
