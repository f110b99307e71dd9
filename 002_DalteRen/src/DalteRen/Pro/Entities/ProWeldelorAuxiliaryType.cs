/*
 * Leaf of the auxiliary tree: just an id and a name.
 */
namespace DalteRen.Pro.Entities
{
    internal sealed class ProWeldelorAuxiliaryType : ProEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
    }
}
