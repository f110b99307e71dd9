/*
 * Holds a named document with a collection of GalsavanDocumentCategory entries, both stored
 * through the inherited Set helper. The constructor creates the empty Categories collection, which
 * the debugger display depends on.
 */
namespace DalteRen.DataService.Entities
{
    using global::System.Diagnostics;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanDocument : Entity
    {
        private string _Name;
        private GalsavanDocumentCategoryCollection _Categories;

        /// <summary>
        /// Reads Categories.Count, so it needs Categories to be non-null; a new document shows
        /// Categories: 0 until categories are added.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<GalsavanDocument>("Id = {0}, Name = {1}, Categories: {2}", Id, new QuotedString(Name), Categories.Count);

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

        public GalsavanDocumentCategoryCollection Categories
        {
            get
            {
                return _Categories;
            }
            set
            {
                Set(ref _Categories, value);
            }
        }

        public GalsavanDocument()
        {
            Categories = new GalsavanDocumentCategoryCollection();
        }
    }
}
