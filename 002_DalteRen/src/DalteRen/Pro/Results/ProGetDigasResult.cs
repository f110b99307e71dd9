/*
 * Maps the DIGA array to Digas, which starts empty so a missing key yields no entries.
 */
using Newtonsoft.Json;
using DalteRen.Pro.Entities;

namespace DalteRen.Pro.Results
{
    internal sealed class ProGetDigasResult : ProResult
    {
        [JsonProperty("DIGA")]
        public ProDiga[] Digas { get; set; }

        public ProGetDigasResult()
        {
            Digas = new ProDiga[] { };
        }
    }
}
