/*
 * Maps rows of the d4d.hardware_ids table to and from the VosHardwareId entity through two
 * explicit casts. Each cast copies the Id, hardware id value, signature and machine name field by
 * field, and turns a null source into null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using ValbeRia.Sql;
using DalteRen.UserManagement.Entities;

namespace DalteRen
{
    [Table("hardware_ids", Schema = "d4d")]
    internal class DbHardwareId : SqlEntity
    {
        public string MachineName { get; set; }
        public string HardwareIdValue { get; set; }
        public string Signature { get; set; }

        /// <summary>
        /// Id comes from the SqlEntity base; a cast such as (VosHardwareId)row yields null for a
        /// null row, so callers need no separate null check.
        /// </summary>
        public static explicit operator VosHardwareId(DbHardwareId dbHardwareId)
        {
            return dbHardwareId is null
                ? null
                : new VosHardwareId
                {
                    Id = dbHardwareId.Id,
                    HardwareIdValue = dbHardwareId.HardwareIdValue,
                    Signature = dbHardwareId.Signature,
                    MachineName = dbHardwareId.MachineName
                };
        }

        public static explicit operator DbHardwareId(VosHardwareId vosHardwareId)
        {
            return vosHardwareId == null
                ? null
                : new DbHardwareId
                {
                    Id = vosHardwareId.Id,
                    HardwareIdValue = vosHardwareId.HardwareIdValue,
                    Signature = vosHardwareId.Signature,
                    MachineName = vosHardwareId.MachineName
                };
        }
    }
}
