/*
 * Typed collection of maintenance windows, built empty or from any sequence through the base
 * collection constructor.
 */
using System.Collections.Generic;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanMaintenanceWindowCollection : EntityCollection<GalsavanMaintenance>
{
	public GalsavanMaintenanceWindowCollection()
	{
	}

	public GalsavanMaintenanceWindowCollection(IEnumerable<GalsavanMaintenance> maintenanceWindows)
		: base(maintenanceWindows)
	{
	}
}
