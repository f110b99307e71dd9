/*
 * Maps a row of d4d.workstationsession, which records when a session of one workstation was
 * created and when it last logged in.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql.Entities
{
    [Table("workstationsession", Schema = "d4d")]
    internal class DbWorkStationSession : SqlEntity
    {
        /// <summary>
        /// Required foreign key. InitialCreate deletes a workstation's sessions along with it by
        /// cascade.
        /// </summary>
        public int WorkstationId { get; set; }
        public virtual DbWorkstation Workstation { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastLoginDate { get; set; }
    }
}
