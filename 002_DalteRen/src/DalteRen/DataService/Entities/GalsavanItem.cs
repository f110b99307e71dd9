/*
 * Describes one item: its name, base count and unit code, pharmaceutical form, divisibility and
 * crushability flags, composition elements, catalog codes and an Identa object. Each property
 * keeps its value in a backing field and stores it through the base Entity's Set helper, passing
 * the property name. The constructor prepares the two collections, while Identa and every scalar
 * start at their type's default.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using Enums;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanItem :
        Entity
    {
        #region backfields
        private string _Name;
        /// <summary>
        /// Nullable, so a missing base count stays null instead of reading as zero.
        /// </summary>
        private decimal? _BaseCount;
        private string _BaseMoleculeUnitCode;
        private string _PharmForm;
        private string _PharmFormCode;
        /// <summary>
        /// Stored on its own next to the boolean divisibility flags; nothing here derives one from
        /// the other.
        /// </summary>
        private GalsavanDivisibilityType? _DivisibilityType;
        /// <summary>
        /// Divisible is nullable and can be unknown. The three numbered flags below are plain bools
        /// that default to false, so for them an unset value and a false value look the same.
        /// </summary>
        private bool? _Divisible;
        private bool _Divisible2;
        private bool _Divisible3;
        private bool _Divisible4;
        /// <summary>
        /// Nullable like Divisible, so not knowing whether the item can be crushed stays apart from
        /// false.
        /// </summary>
        private bool? _Crushable;
        private GalsavanCompositionElementCollection _CompositionElements;
        /// <summary>
        /// Holds catalog entries, so each code can carry its own Parent and Children, and a flat
        /// view is available through the collection's FlattenHierarchy.
        /// </summary>
        private GalsavanCatalogEntryCollection _AtcCodes;
        /// <summary>
        /// Not created in the constructor, so it stays null until assigned.
        /// </summary>
        private GalsavanIdenta _Identa;
        private string _DescriptionSpc;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay<GalsavanItem>("Id = {0}, Name = {1}", Id, new QuotedString(Name)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public decimal? BaseCount
        {
            get { return _BaseCount; }
            set { Set(ref _BaseCount, value, nameof(BaseCount)); }
        }

        public string BaseMoleculeUnitCode
        {
            get { return _BaseMoleculeUnitCode; }
            set { Set(ref _BaseMoleculeUnitCode, value, nameof(BaseMoleculeUnitCode)); }
        }

        public string PharmForm
        {
            get { return _PharmForm; }
            set { Set(ref _PharmForm, value, nameof(PharmForm)); }
        }

        public string PharmFormCode
        {
            get { return _PharmFormCode; }
            set { Set(ref _PharmFormCode, value, nameof(PharmFormCode)); }
        }

        public GalsavanDivisibilityType? DivisibilityType
        {
            get { return _DivisibilityType; }
            set { Set(ref _DivisibilityType, value, nameof(DivisibilityType)); }
        }

        public bool? Divisible
        {
            get { return _Divisible; }
            set { Set(ref _Divisible, value, nameof(Divisible)); }
        }

        public bool Divisible2
        {
            get { return _Divisible2; }
            set { Set(ref _Divisible2, value, nameof(Divisible2)); }
        }

        public bool Divisible3
        {
            get { return _Divisible3; }
            set { Set(ref _Divisible3, value, nameof(Divisible3)); }
        }

        public bool Divisible4
        {
            get { return _Divisible4; }
            set { Set(ref _Divisible4, value, nameof(Divisible4)); }
        }

        public bool? Crushable
        {
            get { return _Crushable; }
            set { Set(ref _Crushable, value, nameof(Crushable)); }
        }

        public GalsavanCompositionElementCollection CompositionElements
        {
            get { return _CompositionElements; }
            set { Set(ref _CompositionElements, value, nameof(CompositionElements)); }
        }

        public GalsavanCatalogEntryCollection AtcCodes
        {
            get { return _AtcCodes; }
            set { Set(ref _AtcCodes, value, nameof(AtcCodes)); }
        }

        public GalsavanIdenta Identa
        {
            get { return _Identa; }
            set { Set(ref _Identa, value, nameof(Identa)); }
        }

        public string DescriptionSpc
        {
            get { return _DescriptionSpc; }
            set { Set(ref _DescriptionSpc, value, nameof(DescriptionSpc)); }
        }
        #endregion

        #region constructor
        public GalsavanItem()
        {
            // Both collections start empty so the item can be filled or counted without null
            // checks; Identa is left unset here.
            CompositionElements = new GalsavanCompositionElementCollection();
            AtcCodes = new GalsavanCatalogEntryCollection();
        }
        #endregion
    }
}
