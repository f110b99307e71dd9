/*
 * Holds one business unit as a change-notifying entity: address and contact fields, a parent link,
 * a child collection and a separate unit used as the house-list target. Every setter passes its
 * property name to the base Set call, so bound views see each change. TotalUserCount walks the
 * child tree recursively. Wellform runs every text field through WellformString with a length
 * limit before storing it back.
 */
using System.Linq;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanBusinessUnit : Entity
{
	private string _Name;

	private string _Name2;

	private string _Street;

	private string _ZipCode;

	private string _City;

	private string _Phone;

	private string _Fax;

	private string _Email;

	private string _Bsnr;

	private GalsavanBusinessUnit _ParentBusinessUnit;

	private GalsavanBusinessUnitCollection _BusinessUnits;

	private GalsavanBusinessUnit _HouseListBusinessUnit;

	private int _UserCount;

	private bool _EnableReleaseManagement;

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

	public string Name2
	{
		get
		{
			return _Name2;
		}
		set
		{
			Set(ref _Name2, value, "Name2");
		}
	}

	public string Street
	{
		get
		{
			return _Street;
		}
		set
		{
			Set(ref _Street, value, "Street");
		}
	}

	public string ZipCode
	{
		get
		{
			return _ZipCode;
		}
		set
		{
			Set(ref _ZipCode, value, "ZipCode");
		}
	}

	public string City
	{
		get
		{
			return _City;
		}
		set
		{
			Set(ref _City, value, "City");
		}
	}

	public string Phone
	{
		get
		{
			return _Phone;
		}
		set
		{
			Set(ref _Phone, value, "Phone");
		}
	}

	public string Fax
	{
		get
		{
			return _Fax;
		}
		set
		{
			Set(ref _Fax, value, "Fax");
		}
	}

	public string Email
	{
		get
		{
			return _Email;
		}
		set
		{
			Set(ref _Email, value, "Email");
		}
	}

	public string Bsnr
	{
		get
		{
			return _Bsnr;
		}
		set
		{
			Set(ref _Bsnr, value, "Bsnr");
		}
	}

	public GalsavanBusinessUnit ParentBusinessUnit
	{
		get
		{
			return _ParentBusinessUnit;
		}
		set
		{
			Set(ref _ParentBusinessUnit, value, "ParentBusinessUnit");
		}
	}

	public GalsavanBusinessUnitCollection BusinessUnits
	{
		get
		{
			return _BusinessUnits;
		}
		set
		{
			Set(ref _BusinessUnits, value, "BusinessUnits");
		}
	}

	public GalsavanBusinessUnit HouseListBusinessUnit
	{
		get
		{
			return _HouseListBusinessUnit;
		}
		set
		{
			Set(ref _HouseListBusinessUnit, value, "HouseListBusinessUnit");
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

	public bool EnableReleaseManagement
	{
		get
		{
			return _EnableReleaseManagement;
		}
		set
		{
			Set(ref _EnableReleaseManagement, value, "EnableReleaseManagement");
		}
	}

	/// <summary>
	/// Sums recursively: a unit with UserCount 3 and two leaf children with 2 and 5 gives 3 + 2 + 5
	/// = 10. BusinessUnits must be non-null at every level, because Sum throws on a null source.
	/// </summary>
	public int TotalUserCount => UserCount + BusinessUnits.Sum((GalsavanBusinessUnit role) => role.TotalUserCount);

	/// <summary>
	/// Returns null when no house-list unit is set, so callers need no guard of their own.
	/// </summary>
	public string HouseListBusinessUnitName => HouseListBusinessUnit?.Name;

	public GalsavanBusinessUnit()
	{
		// This empty collection lets TotalUserCount and hierarchy flattening reach leaf units
		// without hitting null.
		BusinessUnits = new GalsavanBusinessUnitCollection();
	}

	public void Wellform()
	{
		// Name is the only field passed allowNull false; every other field here accepts null.
		Name = Entity.WellformString(Name, allowNull: false, 200);
		Name2 = Entity.WellformString(Name2, allowNull: true, 200);
		Street = Entity.WellformString(Street, allowNull: true, 200);
		// The limits differ by field: ZipCode gets 5 and Bsnr gets 9, against 100 or 200 for the
		// free-text fields.
		ZipCode = Entity.WellformString(ZipCode, allowNull: true, 5);
		City = Entity.WellformString(City, allowNull: true, 200);
		Phone = Entity.WellformString(Phone, allowNull: true, 100);
		Fax = Entity.WellformString(Fax, allowNull: true, 100);
		Email = Entity.WellformString(Email, allowNull: true, 200);
		Bsnr = Entity.WellformString(Bsnr, allowNull: true, 9);
	}
}
