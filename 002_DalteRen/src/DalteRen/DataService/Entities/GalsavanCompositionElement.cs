/*
 * Describes one composition element: an optional type, a name, an optional mass with its unit, a
 * molecule number and a collection of equivalent elements of the same type, so elements can nest.
 * Each value goes through the base Entity's Set helper.
 */
namespace DalteRen.DataService.Entities
{
    using System.Diagnostics;
    using Enums;
    using GalsavanFramework;
    using GalsavanFramework.Text;
    using ValbeRia.Entities;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanCompositionElement :
        Entity
    {
        #region backfields
        /// <summary>
        /// Nullable, so an element may carry no type at all.
        /// </summary>
        private GalsavanMoleculeType? _Type;
        private string _Name;
        /// <summary>
        /// Nullable, so an unknown mass stays apart from a mass of zero.
        /// </summary>
        private decimal? _MassFrom;
        /// <summary>
        /// Not nullable, so an element created without a value reads as 0 rather than as missing.
        /// </summary>
        private int _MoleculeID;
        private string _Unit;
        private GalsavanCompositionElementCollection _Equivalents;
        #endregion

        #region -------------------- properties -------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay<GalsavanCompositionElement>("Id = {0}, Type = {1}, Name = {2}", Id, Type, new QuotedString(Name)); }
        }

        /// <summary>
        /// Gets or sets the Type.
        /// </summary>
        public GalsavanMoleculeType? Type
        {
            get { return _Type; }
            set { Set(ref _Type, value, nameof(Type)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public decimal? MassFrom
        {
            get { return _MassFrom; }
            set { Set(ref _MassFrom, value, nameof(MassFrom)); }
        }

        public int MoleculeID
        {
            get { return _MoleculeID; }
            set { Set(ref _MoleculeID, value, nameof(MoleculeID)); }
        }

        public string Unit
        {
            get { return _Unit; }
            set { Set(ref _Unit, value, nameof(Unit)); }
        }

        public GalsavanCompositionElementCollection Equivalents
        {
            get { return _Equivalents; }
            set { Set(ref _Equivalents, value, nameof(Equivalents)); }
        }
        #endregion

        #region constructor
        public GalsavanCompositionElement()
        {
            // Starts Equivalents as an empty collection, so an element with no equivalents has an
            // empty collection rather than null and callers can add to it without a null check.
            Equivalents = new GalsavanCompositionElementCollection();
        }
        #endregion
    }

}
