/*
 * Maps a row of d4d.role together with its many-to-many links to privileges and users, which
 * InitialCreate stores in the role_privilege and user_role join tables.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("role", Schema = "d4d")]
    internal class DbRole : SqlEntity
    {
        [Required]
        [StringLength(200)]
        public String Name { get; set; }

        public Boolean IsDefault { get; set; }

        public virtual ICollection<DbPrivilege> Privileges { get; set; }
        public virtual ICollection<DbUser> Users { get; set; }

        /// <summary>
        /// Starts both collections empty, so a new role can take privileges and users before
        /// anything is loaded.
        /// </summary>
        public DbRole()
        {
            Privileges = new HashSet<DbPrivilege>();
            Users = new HashSet<DbUser>();
        }
    }
}
