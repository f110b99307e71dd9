/*
 * Maps PACKAGEIDS to an int array that starts empty, and STATUSCODE to a string kept separate from
 * the inherited result status.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
	internal sealed class ProGetRmPackagesResult : ProResult
    {
        [JsonProperty("PACKAGEIDS")]
        public int[] PackageIds { get; set; }

        [JsonProperty("STATUSCODE")]
        public string StatusCode { get; set; }

        public ProGetRmPackagesResult()
        {
            PackageIds = new int[] { };
        }
    }
}
