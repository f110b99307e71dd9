/*
 * Session collection with lookups by session id and by workstation, plus a newest-first
 * reordering.
 */
using System.Collections.Generic;
using System.Linq;
using ValbeRia.Entities;

namespace DalteRen.UserManagement.Entities;

public sealed class GalsavanWorkstationSessionCollection : EntityCollection<GalsavanWorkstationSession>
{
	public GalsavanWorkstationSessionCollection()
	{
	}

	public GalsavanWorkstationSessionCollection(IEnumerable<GalsavanWorkstationSession> sessions)
		: base(sessions)
	{
	}

	public GalsavanWorkstationSession FindById(int id)
	{
		return this.FirstOrDefault((GalsavanWorkstationSession s) => s.Id == id);
	}

	public GalsavanWorkstationSession FindByWorkstationId(int workstationId)
	{
		// Because the sort runs first, a workstation with several sessions yields the one with the
		// latest LastLoginDate. The result is null when no session matches.
		return this.OrderByDescending((GalsavanWorkstationSession s) => s.LastLoginDate).FirstOrDefault((GalsavanWorkstationSession s) => s.WorkstationId == workstationId);
	}

	public GalsavanWorkstationSessionCollection OrderByLastLoginDateDescending()
	{
		// Builds a new collection and leaves this one in its original order.
		return new GalsavanWorkstationSessionCollection(this.OrderByDescending((GalsavanWorkstationSession s) => s.LastLoginDate));
	}
}
