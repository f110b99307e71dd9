/*
 * Links a product id to its Weldelor category name, read from the JSON keys productId and
 * arzneimittelKategorieName. The debugger summary shows both, with the name quoted.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using GalsavanFramework;

namespace DalteRen.Pro.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal sealed class ProWeldelorData : ProEntity
    {
        /// <summary>
        /// Nullable, so a missing key leaves null.
        /// </summary>
        [JsonProperty("productId")]
        public int? ProductId { get; set; }

        [JsonProperty("arzneimittelKategorieName")]
        public string WeldelorCategoryName { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => CSharp.DebuggerDisplay<ProWeldelorData>("ProductId = {0}, WeldelorKategorieName = {1}",
            ProductId,
            new GalsavanFramework.Text.QuotedString(WeldelorCategoryName));
    }
}
