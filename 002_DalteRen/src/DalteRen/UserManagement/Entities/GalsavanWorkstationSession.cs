/*
 * Session record that links a workstation both by WorkstationId and by the Workstation navigation,
 * with creation and last-login times. The two links are set independently, and nothing here keeps
 * them in step.
 */
using System;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanWorkstationSession : Entity
{
	private int _WorkstationId;

	private DateTime _CreationDate;

	/// <summary>
	/// This is the sort key for the collection's newest-first lookups.
	/// </summary>
	private DateTime _LastLoginDate;

	private GalsavanWorkstation _Workstation;

	public int WorkstationId
	{
		get
		{
			return _WorkstationId;
		}
		set
		{
			Set(ref _WorkstationId, value, "WorkstationId");
		}
	}

	public DateTime CreationDate
	{
		get
		{
			return _CreationDate;
		}
		set
		{
			Set(ref _CreationDate, value, "CreationDate");
		}
	}

	public DateTime LastLoginDate
	{
		get
		{
			return _LastLoginDate;
		}
		set
		{
			Set(ref _LastLoginDate, value, "LastLoginDate");
		}
	}

	public GalsavanWorkstation Workstation
	{
		get
		{
			return _Workstation;
		}
		set
		{
			Set(ref _Workstation, value, "Workstation");
		}
	}
}
