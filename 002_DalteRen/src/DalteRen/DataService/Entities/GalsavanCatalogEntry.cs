/*
 * Holds one node of a code-and-name tree. Each entry keeps a Code and a Name, a link up to its
 * Parent and a Children collection of further entries, and every property stores its value through
 * the base Entity's Set helper.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanCatalogEntry :
        Entity
    {
        #region backfields
        private string _Code;
        private string _Name;
        /// <summary>
        /// Nothing here sets Parent when an entry is added to another entry's Children, so the
        /// upward and downward links are assigned separately.
        /// </summary>
        private GalsavanCatalogEntry _Parent;
        private GalsavanCatalogEntryCollection _Children;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            // The debugger text shows the child count by reading Children.Count, and the
            // constructor's empty collection gives that read an object from the start.
            get { return CSharp.DebuggerDisplay<GalsavanCatalogEntry>("Code = {0}, Name = {1}, Children: {2}",
                          new QuotedString(Code), new QuotedString(Name), Children.Count); }
        }

        public string Code
        {
            get { return _Code; }
            set { Set(ref _Code, value, nameof(Code)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public GalsavanCatalogEntry Parent
        {
            get { return _Parent; }
            set { Set(ref _Parent, value, nameof(Parent)); }
        }

        public GalsavanCatalogEntryCollection Children
        {
            get { return _Children; }
            set { Set(ref _Children, value, nameof(Children)); }
        }
        #endregion

        #region constructor
        public GalsavanCatalogEntry()
        {
            Children = new GalsavanCatalogEntryCollection();
        }
        #endregion
    }

}
