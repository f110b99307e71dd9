/*
 * Top of a four-level tree in which groups contain places, places contain subgroups and subgroups
 * contain types.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProWeldelorAuxiliaryGroup : ProEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public ProWeldelorAuxiliaryPlace[] places { get; set; }
    }
}
