/*
 * Entity carrying only a privilege name, with change notification through the base Set call.
 */
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanPrivilege : Entity
{
	private string _Name;

	public string Name
	{
		get
		{
			return _Name;
		}
		set
		{
			Set(ref _Name, value, "Name");
		}
	}
}
