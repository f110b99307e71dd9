/*
 * Maps a row of d4d.maintenance and converts it to and from GalsavanMaintenance through two
 * explicit casts. Both casts copy the same seven members, Id included, so a round trip keeps every
 * shown value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DalteRen.UserManagement.Entities;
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

        /// <summary>
        /// Nullable, like StartTime and EndTime, so the column may stay empty (c.Int() without
        /// nullable: false).
        /// </summary>
        public int? Timer { get; set; }

        /// <summary>
        /// The 1000-character limit matches the maxLength of the Message column that InitialCreate
        /// creates.
        /// </summary>
        [StringLength(1000)]
        public String Message { get; set; }

        /// <summary>
        /// Needs a non-null argument: the member reads are not guarded, so casting null throws a
        /// NullReferenceException; the reverse cast behaves the same.
        /// </summary>
        public static explicit operator GalsavanMaintenance(DbMaintenance maintenance)
        {
            return new GalsavanMaintenance
            {
                Id = maintenance.Id,
                StartTime = maintenance.StartTime,
                EndTime = maintenance.EndTime,
                Exit = maintenance.Exit,
                CanAdminLogin = maintenance.CanAdminLogin,
                Timer = maintenance.Timer,
                Message = maintenance.Message
            };
        }

        public static explicit operator DbMaintenance(GalsavanMaintenance maintenance)
        {
            return new DbMaintenance
            {
                Id = maintenance.Id,
                StartTime = maintenance.StartTime,
                EndTime = maintenance.EndTime,
                Exit = maintenance.Exit,
                CanAdminLogin = maintenance.CanAdminLogin,
                Timer = maintenance.Timer,
                Message = maintenance.Message
            };
        }
    }
}
