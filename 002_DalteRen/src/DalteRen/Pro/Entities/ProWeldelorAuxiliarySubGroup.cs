/*
 * Third level of the auxiliary tree, holding the leaf types under one subgroup.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProWeldelorAuxiliarySubGroup : ProEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public ProWeldelorAuxiliaryType[] types { get; set; }
    }
}
