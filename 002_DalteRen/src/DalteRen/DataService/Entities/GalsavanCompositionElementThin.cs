/*
 * Models a single composition element with a molecule type, a name and an optional mass with its
 * unit, plus a collection type; GalsavanItemThin keeps these in its CompositionElements. Setters
 * go through the base class Set helper with the property's name. The debugger summary shows Id,
 * Type and the quoted Name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using DalteRen.DataService.Enums;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanCompositionElementThin : Entity
    {
        /// <summary>
        /// Type is a value of the GalsavanMoleculeType enum from DataService.Enums, not an entity,
        /// so it is never null.
        /// </summary>
        private GalsavanMoleculeType _Type;
        private string _Name;
        private decimal? _MassFrom;
        private string _Unit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return CSharp.DebuggerDisplay<GalsavanCompositionElementThin>(
                    "Id = {0}, Type = {1}, Name = {2}",
                    Id, Type, Name.ToQuoted());
            }
        }


        public GalsavanMoleculeType Type
        {
            get { return _Type; }
            set { Set(ref _Type, value, nameof(Type)); }
        }

        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        /// <summary>
        /// MassFrom may be null while Unit is set, or the other way round; nothing here ties the
        /// number to its unit.
        /// </summary>
        public decimal? MassFrom
        {
            get { return _MassFrom; }
            set { Set(ref _MassFrom, value, nameof(MassFrom)); }
        }

        public string Unit
        {
            get { return _Unit; }
            set { Set(ref _Unit, value, nameof(Unit)); }
        }
    }


    public sealed class GalsavanCompositionElementThinCollection : DataServiceEntityCollection<GalsavanCompositionElementThin>
    {
        public GalsavanCompositionElementThinCollection()
        {
        }

        public GalsavanCompositionElementThinCollection(IEnumerable<GalsavanCompositionElementThin> compositionElements)
            : base(compositionElements)
        {
        }

        /// <summary>
        /// Passes the element sequence and totalCount through to the base unchanged.
        /// </summary>
        public GalsavanCompositionElementThinCollection(IEnumerable<GalsavanCompositionElementThin> compositionElements, int totalCount)
            : base(compositionElements, totalCount)
        {
        }
    }
}
