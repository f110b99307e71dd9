/*
 * Typed collection of business units. FlattenHierarchy reuses the base flattening with each unit's
 * BusinessUnits as the child selector and wraps the result in a new collection.
 */
using System.Collections.Generic;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanBusinessUnitCollection : EntityCollection<GalsavanBusinessUnit>
{
	public GalsavanBusinessUnitCollection()
	{
	}

	public GalsavanBusinessUnitCollection(IEnumerable<GalsavanBusinessUnit> businessUnits)
		: base(businessUnits)
	{
	}

	public GalsavanBusinessUnitCollection FlattenHierarchy()
	{
		return new GalsavanBusinessUnitCollection(FlattenHierarchy((GalsavanBusinessUnit businessUnit) => businessUnit.BusinessUnits));
	}
}
