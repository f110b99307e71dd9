/*
 * Holds a profession's ID, its name and its disciplines; the constructor sets disciplines to an
 * empty array rather than null.
 */
using System;
using System.Web;
using Newtonsoft.Json;

namespace DalteRen.Dalverex.Entities
{
    public class DalverexProfession
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DalverexDiscipline[] Disciplines { get; set; }

        public DalverexProfession(int id, string name)
        {
            Id = id;
            Name = name;
            Disciplines = Array.Empty<DalverexDiscipline>();
        }
    }
}
