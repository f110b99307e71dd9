/*
 * Second level of the auxiliary tree; subgroups stays null unless it is set.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProWeldelorAuxiliaryPlace : ProEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public ProWeldelorAuxiliarySubGroup[] subgroups { get; set; }
    }
}
