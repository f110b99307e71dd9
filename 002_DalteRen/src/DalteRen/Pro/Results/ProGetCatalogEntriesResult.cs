/*
 * Starts Entries as an empty array, so a response lacking CATALOGENTRY yields zero entries rather
 * than null.
 */
using Newtonsoft.Json;

namespace DalteRen.Pro.Results
{
    internal sealed class ProGetCatalogEntriesResult : ProResult
    {
        [JsonProperty("CATALOGENTRY")]
        public Entities.ProCatalogEntry[] Entries { get; set; }

        public ProGetCatalogEntriesResult()
        {
            Entries = new Entities.ProCatalogEntry[0];
        }
    }
}
