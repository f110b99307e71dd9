/*
 * Typed collection of GalsavanDrugGuideline built on DataServiceEntityCollection. Each constructor
 * passes its items and optional total count to the base and adds nothing else.
 */
using System.Collections.Generic;

namespace DalteRen.DataService.Entities
{
	public sealed class GalsavanDrugGuidelineCollection : DataServiceEntityCollection<GalsavanDrugGuideline>
	{
		public GalsavanDrugGuidelineCollection()
		{
		}

		public GalsavanDrugGuidelineCollection(IEnumerable<GalsavanDrugGuideline> drugGuidelines)
			: base(drugGuidelines)
		{
		}

		public GalsavanDrugGuidelineCollection(IEnumerable<GalsavanDrugGuideline> drugGuidelines, int totalCount)
			: base(drugGuidelines, totalCount)
		{
		}
	}
}
