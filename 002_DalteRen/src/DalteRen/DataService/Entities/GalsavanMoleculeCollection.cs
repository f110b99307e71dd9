/*
 * Typed collection of GalsavanMolecule items with no members of its own; its constructors build it
 * empty, from a sequence, or from a sequence plus a totalCount passed to the base.
 */
namespace DalteRen.DataService.Entities
{
    using System;
    using System.Collections.Generic;

    public sealed class GalsavanMoleculeCollection : DataServiceEntityCollection<GalsavanMolecule>
    {
        public GalsavanMoleculeCollection()
        {
        }

        public GalsavanMoleculeCollection(IEnumerable<GalsavanMolecule> molecules) : base(molecules)
        {
        }

        public GalsavanMoleculeCollection(IEnumerable<GalsavanMolecule> molecules, Int32 totalCount) : base(molecules, totalCount)
        {
        }
    }
}
