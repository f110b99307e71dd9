/*
 * A typed collection of GalsavanDigaPlatform entities. Its three constructors start empty, fill
 * from a sequence, or fill from a sequence and forward a totalCount to the base collection.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanDigaPlatformCollection : DataServiceEntityCollection<GalsavanDigaPlatform>
{
    public GalsavanDigaPlatformCollection()
    {
    }

    public GalsavanDigaPlatformCollection(IEnumerable<GalsavanDigaPlatform> platforms)
        : base(platforms)
    { }

    public GalsavanDigaPlatformCollection(IEnumerable<GalsavanDigaPlatform> platforms, int totalCount)
        : base(platforms, totalCount)
    { }
}
