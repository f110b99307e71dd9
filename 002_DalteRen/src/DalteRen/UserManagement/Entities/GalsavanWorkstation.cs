/*
 * Workstation entity identified by hardware ID and machine name, with an extension number, notes,
 * a UI configuration, a server flag and a refresh token. Each setter passes its property name to
 * the base Set call, so changes notify listeners. There are no derived members and no Wellform
 * step, so values are stored exactly as given.
 */
using DalteRen.Configuration;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanWorkstation : Entity
{
	private string _HardwareId;

	private string _MachineName;

	private string _ExtensionNumber;

	private string _Notes;

	private UiConfig _UiConfig;

	private bool _IsServer;

	private string _CareRefreshToken;

	public string HardwareId
	{
		get
		{
			return _HardwareId;
		}
		set
		{
			Set(ref _HardwareId, value, "HardwareId");
		}
	}

	public string MachineName
	{
		get
		{
			return _MachineName;
		}
		set
		{
			Set(ref _MachineName, value, "MachineName");
		}
	}

	public string ExtensionNumber
	{
		get
		{
			return _ExtensionNumber;
		}
		set
		{
			Set(ref _ExtensionNumber, value, "ExtensionNumber");
		}
	}

	public string Notes
	{
		get
		{
			return _Notes;
		}
		set
		{
			Set(ref _Notes, value, "Notes");
		}
	}

	public UiConfig UiConfig
	{
		get
		{
			return _UiConfig;
		}
		set
		{
			Set(ref _UiConfig, value, "UiConfig");
		}
	}

	public bool IsServer
	{
		get
		{
			return _IsServer;
		}
		set
		{
			Set(ref _IsServer, value, "IsServer");
		}
	}

	public string CareRefreshToken
	{
		get
		{
			return _CareRefreshToken;
		}
		set
		{
			Set(ref _CareRefreshToken, value, "CareRefreshToken");
		}
	}
}
