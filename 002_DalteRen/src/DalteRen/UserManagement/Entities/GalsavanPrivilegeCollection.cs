/*
 * Typed privilege collection that adds lookup by name.
 */
using System.Collections.Generic;
using System.Linq;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanPrivilegeCollection : EntityCollection<GalsavanPrivilege>
{
	/// <summary>
	/// Uses First, so a missing name throws InvalidOperationException. When names are duplicated,
	/// the earliest match wins.
	/// </summary>
	public GalsavanPrivilege this[string name] => this.First((GalsavanPrivilege privilege) => privilege.Name == name);

	public GalsavanPrivilegeCollection()
	{
	}

	public GalsavanPrivilegeCollection(IEnumerable<GalsavanPrivilege> privileges)
		: base(privileges)
	{
	}
}
