/*
 * Role entity holding a name, a default flag, a user count and its privileges. PrivilegeNames
 * projects the privileges to their names. Wellform limits Name to 200 characters with null not
 * allowed.
 */
using System.Linq;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanRole : Entity
{
	private string _Name;

	private bool _IsDefault;

	private GalsavanPrivilegeCollection _Privileges;

	private int _UserCount;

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

	public bool IsDefault
	{
		get
		{
			return _IsDefault;
		}
		set
		{
			Set(ref _IsDefault, value, "IsDefault");
		}
	}

	public GalsavanPrivilegeCollection Privileges
	{
		get
		{
			return _Privileges;
		}
		set
		{
			Set(ref _Privileges, value, "Privileges");
		}
	}

	public int UserCount
	{
		get
		{
			return _UserCount;
		}
		set
		{
			Set(ref _UserCount, value, "UserCount");
		}
	}

	/// <summary>
	/// Keeps the order and any duplicates of Privileges. It throws if Privileges has been set to
	/// null.
	/// </summary>
	public string[] PrivilegeNames => Privileges.Select((GalsavanPrivilege privilege) => privilege.Name).ToArray();

	public GalsavanRole()
	{
		Privileges = new GalsavanPrivilegeCollection();
	}

	public void Wellform()
	{
		Name = Entity.WellformString(Name, allowNull: false, 200);
	}
}
