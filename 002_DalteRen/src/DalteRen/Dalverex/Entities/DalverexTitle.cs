/*
 * Title or salutation entry from the Dalverex API; Decode returns a copy whose name has HTML
 * entities such as &amp; turned back into characters.
 */
using System.Web;
using Newtonsoft.Json;

namespace DalteRen.Dalverex.Entities
{
    public sealed class DalverexTitle
    {
        [JsonProperty("id_title")]
        public int Id { get; private set; }

        [JsonProperty("name_title")]
        public string Name { get; private set; }

        internal DalverexTitle Decode()
        {
            return new DalverexTitle
            {
                Id = Id,
                Name = HttpUtility.HtmlDecode(Name)
            };
        }
    }
}
