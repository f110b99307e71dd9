/*
 * Starts Packages empty, so a response without PPACKAGE gives an empty array instead of null.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Results
{
    internal sealed class ProGetPackagesResult : ProResult
    {
        [JsonProperty("PPACKAGE")]
        public Entities.ProPackage[] Packages { get; set; }

        public ProGetPackagesResult()
        {
            Packages = new Entities.ProPackage[0];
        }
    }
}
