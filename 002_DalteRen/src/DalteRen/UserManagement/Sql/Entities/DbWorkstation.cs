/*
 * Maps a row of d4d.workstation: machine identity, extension number, notes, a JSON UI
 * configuration, a server flag and a refresh token. Every string column is nullable and of any
 * length.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql.Entities
{
    [Table("workstation", Schema = "d4d")]
    internal class DbWorkstation : SqlEntity
    {
        public String HardwareId { get; set; }

        public String MachineName { get; set; }

        public String ExtensionNumber { get; set; }

        public String Notes { get; set; }

        /// <summary>Die UiConfig als JSON.</summary>
        public String UiConfig { get; set; }

        public Boolean IsServer { get; set; }

        public String CareRefreshToken { get; set; }
    }
}
