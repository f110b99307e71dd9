/*
 * A collection of GalsavanWeldelorSubstitutionPackage entities, the same element type as
 * GalsavanWeldelorSubstitutionPackageCollection. It starts empty, fills from a sequence, or also
 * forwards a totalCount to the base.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorPackageCollection : DataServiceEntityCollection<GalsavanWeldelorSubstitutionPackage>
{
    public GalsavanWeldelorPackageCollection()
    { }

    public GalsavanWeldelorPackageCollection(IEnumerable<GalsavanWeldelorSubstitutionPackage> packages)
        : base(packages)
    { }

    public GalsavanWeldelorPackageCollection(IEnumerable<GalsavanWeldelorSubstitutionPackage> packages, int totalCount)
        : base(packages, totalCount)
    { }
}
