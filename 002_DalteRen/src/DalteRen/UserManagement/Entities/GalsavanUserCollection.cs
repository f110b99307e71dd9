/*
 * Typed collection of users, created empty or filled from a given sequence via the base
 * constructor.
 */
using System.Collections.Generic;
using DalteRen.Configuration;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanUserCollection : EntityCollection<GalsavanUser>
{
	public GalsavanUserCollection()
	{
	}

	public GalsavanUserCollection(IEnumerable<GalsavanUser> users)
		: base(users)
	{
	}
}
