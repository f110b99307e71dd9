/*
 * Maps a row of d4d.updateservicecommand and builds one from an UpdateServiceCommand through an
 * explicit cast. Type is stored as an integer column and Time as a time column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DalteRen.Update;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql.Entities
{
    [Table("updateservicecommand", Schema = "d4d")]
    internal class DbUpdateServiceCommand : SqlEntity
    {
        public UpdateServiceCommandType Type { get; set; }

        public String Content { get; set; }

        public TimeSpan? Time { get; set; }

        public Boolean HasErros { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Copies four members. Id stays 0, so the database assigns it on insert. CreationDate is
        /// the local time of the cast, not a value taken from the command.
        /// </summary>
        public static explicit operator DbUpdateServiceCommand(UpdateServiceCommand command)
        {
            return new DbUpdateServiceCommand
            {
                Type = command.Type,
                Content = command.Content,
                Time = command.Time,
                HasErros = command.HasErros,
                CreationDate = DateTime.Now
            };
        }
    }
}
