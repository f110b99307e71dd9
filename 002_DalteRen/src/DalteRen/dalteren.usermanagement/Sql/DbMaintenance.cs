using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("maintenance", Schema = "d4d")]
    internal class DbMaintenance : SqlEntity
    {
        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public Boolean Exit { get; set; }

        public Boolean CanAdminLogin { get; set; }

        public int? Timer { get; set; }

        [StringLength(1000)]
        public String Message { get; set; }
    }
}
