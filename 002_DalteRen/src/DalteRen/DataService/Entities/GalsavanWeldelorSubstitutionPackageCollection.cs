/*
 * A typed collection of GalsavanWeldelorSubstitutionPackage entities. It can be created empty,
 * filled from a sequence, or filled from a sequence with a totalCount forwarded to the base
 * collection.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities;

public sealed class GalsavanWeldelorSubstitutionPackageCollection : DataServiceEntityCollection<GalsavanWeldelorSubstitutionPackage>
{
    public GalsavanWeldelorSubstitutionPackageCollection()
    { }

    public GalsavanWeldelorSubstitutionPackageCollection(IEnumerable<GalsavanWeldelorSubstitutionPackage> packages)
        : base(packages)
    { }

    public GalsavanWeldelorSubstitutionPackageCollection(IEnumerable<GalsavanWeldelorSubstitutionPackage> packages, int totalCount)
        : base(packages, totalCount)
    { }
}
