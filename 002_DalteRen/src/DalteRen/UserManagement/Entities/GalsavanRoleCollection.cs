/*
 * Typed collection of roles, created empty or filled from a given sequence.
 */
using System.Collections.Generic;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanRoleCollection : EntityCollection<GalsavanRole>
{
	public GalsavanRoleCollection()
	{
	}

	public GalsavanRoleCollection(IEnumerable<GalsavanRole> roles)
		: base(roles)
	{
	}
}
