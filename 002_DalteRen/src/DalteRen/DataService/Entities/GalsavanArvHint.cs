/*
 * Defines a hint that pairs free text with a list of links, where each link holds an AtcCode and a
 * description, plus collection types for hints and for links. A hint owns its links through its
 * GalsavanArvHintLinkCollection. No constructor creates that collection, so Links stays null until
 * a caller assigns one. All setters go through the base class Set helper with the property's name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanArvHintLink : Entity
    {
        private string _AtcCode;
        private string _Description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // Both strings go through ToQuoted, so the debugger summary shows the code and the
                // description side by side.
                return CSharp.DebuggerDisplay<GalsavanArvHintLink>(
                    "AtcCode = {0}, Description = {1}",
                    AtcCode.ToQuoted(),
                    Description.ToQuoted());
            }
        }


        public string AtcCode
        {
            get { return _AtcCode; }
            set { Set(ref _AtcCode, value, nameof(AtcCode)); }
        }

        public string Description
        {
            get { return _Description; }
            set { Set(ref _Description, value, nameof(Description)); }
        }
    }


    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanArvHint : Entity
    {
        private string _Text;
        /// <summary>
        /// Starts null, so reading Links.Count on a fresh hint throws a NullReferenceException
        /// until a collection is assigned.
        /// </summary>
        private GalsavanArvHintLinkCollection _Links;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanArvHint>(
                    "Text = {0}",
                    Text.ToQuoted());
            }
        }


        public string Text
        {
            get { return _Text; }
            set { Set(ref _Text, value, nameof(Text)); }
        }

        public GalsavanArvHintLinkCollection Links
        {
            get { return _Links; }
            set { Set(ref _Links, value, nameof(Links)); }
        }
    }


    /// <summary>
    /// Collection of hints; its constructors forward nothing, a sequence, or a sequence with
    /// totalCount to the base.
    /// </summary>
    public sealed class GalsavanArvHintCollection : DataServiceEntityCollection<GalsavanArvHint>
    {
        public GalsavanArvHintCollection()
        {
        }

        public GalsavanArvHintCollection(IEnumerable<GalsavanArvHint> arvHints)
            : base(arvHints)
        {
        }

        public GalsavanArvHintCollection(IEnumerable<GalsavanArvHint> arvHints, int totalCount)
            : base(arvHints, totalCount)
        {
        }
    }


    /// <summary>
    /// Declared after the hint classes that use it, which C# allows because types resolve
    /// regardless of declaration order.
    /// </summary>
    public sealed class GalsavanArvHintLinkCollection : DataServiceEntityCollection<GalsavanArvHintLink>
    {
        public GalsavanArvHintLinkCollection()
        {
        }

        public GalsavanArvHintLinkCollection(IEnumerable<GalsavanArvHintLink> arvHintLinks)
            : base(arvHintLinks)
        {
        }

        public GalsavanArvHintLinkCollection(IEnumerable<GalsavanArvHintLink> arvHintLinks, int totalCount)
            : base(arvHintLinks, totalCount)
        {
        }
    }
}
