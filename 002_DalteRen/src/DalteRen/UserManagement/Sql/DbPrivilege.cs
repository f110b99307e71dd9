/*
 * Maps a row of d4d.privilege, which holds a required name of at most 200 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("privilege", Schema = "d4d")]
    internal class DbPrivilege : SqlEntity
    {
        [Required]
        [StringLength(200)]
        public String Name { get; set; }
    }
}
