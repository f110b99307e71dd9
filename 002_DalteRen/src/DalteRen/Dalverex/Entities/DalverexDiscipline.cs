/*
 * Pairs a numeric Id with a Name; the constructor sets both, and both stay settable afterwards.
 */
namespace DalteRen.Dalverex.Entities
{
    public class DalverexDiscipline
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public DalverexDiscipline(int id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
