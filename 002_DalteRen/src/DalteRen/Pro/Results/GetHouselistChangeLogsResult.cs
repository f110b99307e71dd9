/*
 * Reads the houselistChangeLogs array; the constructor's empty array keeps ChangeLogs non-null
 * when that key is absent.
 */
using System;
using Newtonsoft.Json;
using DalteRen.Pro.Entities;
using static System.Int32;
using static System.String;

namespace DalteRen.Pro.Results
{
	internal sealed class GetHouselistChangeLogsResult : ProResult
	{
		[JsonProperty("houselistChangeLogs")]
		public ProHouseListChangeLog[] ChangeLogs { get; set; }

		public GetHouselistChangeLogsResult()
		{
			ChangeLogs = new ProHouseListChangeLog[] { };
		}
	}
}
