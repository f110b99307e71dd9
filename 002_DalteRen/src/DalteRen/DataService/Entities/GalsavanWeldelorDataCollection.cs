/*
 * A typed collection of GalsavanWeldelorData entities. It starts empty, fills from a sequence, or
 * fills from a sequence and forwards a totalCount to the base.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorDataCollection : DataServiceEntityCollection<GalsavanWeldelorData>
{
    public GalsavanWeldelorDataCollection()
    { }

    public GalsavanWeldelorDataCollection(IEnumerable<GalsavanWeldelorData> weldelorData)
        : base(weldelorData)
    { }

    public GalsavanWeldelorDataCollection(IEnumerable<GalsavanWeldelorData> weldelorData, int totalCount) 
        : base(weldelorData, totalCount)
    { }
}
