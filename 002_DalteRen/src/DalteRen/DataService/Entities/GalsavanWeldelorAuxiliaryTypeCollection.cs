/*
 * A typed collection of GalsavanWeldelorAuxiliaryType entities. It starts empty, fills from a
 * sequence, or fills from a sequence while forwarding a totalCount to the base collection.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorAuxiliaryTypeCollection : DataServiceEntityCollection<GalsavanWeldelorAuxiliaryType>
{
    public GalsavanWeldelorAuxiliaryTypeCollection()
    { }

    public GalsavanWeldelorAuxiliaryTypeCollection(IEnumerable<GalsavanWeldelorAuxiliaryType> types)
        : base(types)
    { }

    public GalsavanWeldelorAuxiliaryTypeCollection(IEnumerable<GalsavanWeldelorAuxiliaryType> types, int totalCount)
        : base(types, totalCount)
    { }
}
