/*
 * Describes a maintenance window: start and end times, an optional countdown lead in minutes, a
 * message, and flags for forced exit and admin login. IsActive, IsTimerActive, IsPast and the
 * countdown text all read the clock through GetCurrentTime, so mock mode shifts every check at
 * once. Setting IsMock to true captures an offset that places the simulated clock at the start of
 * the countdown.
 */
using System;
using Newtonsoft.Json;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanMaintenance : Entity
{
	/// <summary>
	/// This offset is added to the real clock only while IsMock is true. When mock mode is turned
	/// off, the offset keeps its last value but is ignored.
	/// </summary>
	private TimeSpan MockTimeOffset;

	private DateTime? _StartTime;

	private DateTime? _EndTime;

	private bool _Exit;

	private bool _CanAdminLogin;

	private int? _Timer;

	private string _Message;

	private bool _IsMock;

	public DateTime? StartTime
	{
		get
		{
			return _StartTime;
		}
		set
		{
			Set(ref _StartTime, value, "StartTime");
			// IsActive is computed, so it has to be notified by hand whenever one of its inputs
			// changes.
			RaisePropertyChanged("IsActive");
		}
	}

	public DateTime? EndTime
	{
		get
		{
			return _EndTime;
		}
		set
		{
			Set(ref _EndTime, value, "EndTime");
			RaisePropertyChanged("IsActive");
		}
	}

	public bool Exit
	{
		get
		{
			return _Exit;
		}
		set
		{
			Set(ref _Exit, value, "Exit");
		}
	}

	public bool CanAdminLogin
	{
		get
		{
			return _CanAdminLogin;
		}
		set
		{
			Set(ref _CanAdminLogin, value, "CanAdminLogin");
		}
	}

	public int? Timer
	{
		get
		{
			return _Timer;
		}
		set
		{
			Set(ref _Timer, value, "Timer");
		}
	}

	public string Message
	{
		get
		{
			return _Message;
		}
		set
		{
			Set(ref _Message, value, "Message");
		}
	}

	[JsonIgnore]
	public bool IsMock
	{
		get
		{
			return _IsMock;
		}
		set
		{
			Set(ref _IsMock, value, "IsMock");
			if (IsMock)
			{
				// StartTime must be set here, because .Value throws otherwise. The offset is
				// StartTime moved back by Timer minutes, minus the real now, so the simulated
				// clock begins where the countdown begins.
				MockTimeOffset = StartTime.Value.SubtractMinutes(Timer.GetValueOrDefault()) - DateTime.Now;
			}
		}
	}

	[JsonIgnore]
	public bool IsActive
	{
		get
		{
			DateTime currentTime = GetCurrentTime();
			DateTime? startTime = StartTime;
			// This is a lifted comparison, so a null StartTime yields false and a window without a
			// start is never active.
			if (currentTime >= startTime)
			{
				currentTime = GetCurrentTime();
				DateTime? endTime = EndTime;
				if (endTime.HasValue)
				{
					// Both bounds are inclusive. A window with no EndTime never counts as active.
					return currentTime <= endTime.GetValueOrDefault();
				}
				return false;
			}
			return false;
		}
	}

	[JsonIgnore]
	public bool IsTimerActive
	{
		get
		{
			DateTime currentTime = GetCurrentTime();
			// A null Timer counts as zero minutes, which makes the lead range collapse to the
			// single instant StartTime.
			DateTime? dateTime = StartTime?.SubtractMinutes(Timer.GetValueOrDefault());
			if (currentTime >= dateTime)
			{
				currentTime = GetCurrentTime();
				DateTime? startTime = StartTime;
				if (startTime.HasValue)
				{
					return currentTime <= startTime.GetValueOrDefault();
				}
				return false;
			}
			return false;
		}
	}

	[JsonIgnore]
	public bool IsPast
	{
		get
		{
			DateTime currentTime = GetCurrentTime();
			DateTime? endTime = EndTime;
			if (!endTime.HasValue)
			{
				return false;
			}
			return currentTime >= endTime.GetValueOrDefault();
		}
	}

	[JsonIgnore]
	public string TimerCountdownString
	{
		get
		{
			if (!StartTime.HasValue)
			{
				return null;
			}
			// The extra second rounds the display up: 90.4 seconds remaining becomes 91.4, shown
			// as 00:01:31. The hh format drops whole days.
			return (StartTime.Value - GetCurrentTime() + TimeSpan.FromSeconds(1.0)).ToStringInvariant("hh':'mm':'ss");
		}
	}

	[JsonIgnore]
	public string TimeRangeString
	{
		get
		{
			if (!StartTime.HasValue || !EndTime.HasValue)
			{
				return null;
			}
			// A same-day window shows only times, such as "08:00 bis 10:00". A window spanning two
			// days shows full dates on both sides.
			string format = ((StartTime.Value.Date == EndTime.Value.Date) ? "HH:mm" : "dd.MM.yyyy HH:mm");
			return StartTime.Value.ToStringInvariant(format) + " bis " + EndTime.Value.ToStringInvariant(format);
		}
	}

	public void Wellform()
	{
		Message = Entity.WellformString(Message, allowNull: true, 1000);
		int? timer = Timer;
		// A timer of zero or less becomes null, so later checks treat it as no lead at all.
		if (timer.GetValueOrDefault() <= 0 && timer.HasValue)
		{
			Timer = null;
		}
	}

	private DateTime GetCurrentTime()
	{
		return DateTime.Now + (IsMock ? MockTimeOffset : TimeSpan.Zero);
	}

	public override bool Equals(object obj)
	{
		GalsavanMaintenance galsavanMaintenance = obj as GalsavanMaintenance;
		// Equality ignores IsMock and the mock offset. It compares exactly the seven values that
		// GetHashCode combines, keeping the two consistent.
		return galsavanMaintenance != null && base.Id == galsavanMaintenance.Id
			&& StartTime == galsavanMaintenance.StartTime && EndTime == galsavanMaintenance.EndTime
			&& Exit == galsavanMaintenance.Exit && CanAdminLogin == galsavanMaintenance.CanAdminLogin
			&& Timer == galsavanMaintenance.Timer && Message == galsavanMaintenance.Message;
	}

	public override int GetHashCode()
	{
		return CSharp.GetHashCode(base.Id, StartTime, EndTime, Exit, CanAdminLogin, Timer, Message);
	}
}
