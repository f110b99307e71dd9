/*
 * Entity Framework mapping of the d4d.businessunit table, with a required name and length limits
 * declared through data annotations. A unit can point to a parent unit and to a house-list unit,
 * both of its own type, and lists its child units and users. Two explicit conversions copy the
 * scalar fields to and from GalsavanBusinessUnit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using DalteRen.UserManagement.Entities;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("businessunit", Schema = "d4d")]
    internal class DbBusinessUnit : SqlEntity
    {
        [Required]
        [StringLength(200)]
        public String Name { get; set; }

        [StringLength(200)]
        public String Name2 { get; set; }

        [StringLength(200)]
        public String Street { get; set; }

        [StringLength(5)]
        public String ZipCode { get; set; }

        [StringLength(200)]
        public String City { get; set; }

        [StringLength(100)]
        public String Phone { get; set; }

        [StringLength(100)]
        public String Fax { get; set; }

        [StringLength(200)]
        public String Email { get; set; }

        [StringLength(9)]
        public string Bsnr { get; set; }

        /// <summary>
        /// Nullable parent link; SeedBusinessUnits treats a unit with no parent as the root.
        /// </summary>
        public int? ParentBusinessUnitID { get; set; }
        /// <summary>
        /// Navigation properties are virtual, so DataMigration's generic insert skips them and
        /// copies only the ID columns.
        /// </summary>
        public virtual DbBusinessUnit ParentBusinessUnit { get; set; }

        public int? HouseListBusinessUnitID { get; set; }
        public virtual DbBusinessUnit HouseListBusinessUnit { get; set; }

        public virtual ICollection<DbBusinessUnit> BusinessUnits { get; set; }
        public virtual ICollection<DbUser> Users { get; set; }

        public Boolean? EnableReleaseManagement { get; set; }

        /// <summary>
        /// Collections start empty, so callers can add to them without a null check.
        /// </summary>
        public DbBusinessUnit()
        {
            BusinessUnits = new HashSet<DbBusinessUnit>();
            Users = new HashSet<DbUser>();
        }

        /// <summary>
        /// Only scalar fields cross over. The links to parent, house-list unit, children and users
        /// are dropped, and a null EnableReleaseManagement becomes false. A null argument throws
        /// when its fields are read.
        /// </summary>
        public static explicit operator GalsavanBusinessUnit(DbBusinessUnit businessUnit)
        {
            return new GalsavanBusinessUnit
            {
                Id = businessUnit.Id,
                Name = businessUnit.Name,
                Name2 = businessUnit.Name2,
                Street = businessUnit.Street,
                ZipCode = businessUnit.ZipCode,
                City = businessUnit.City,
                Phone = businessUnit.Phone,
                Fax = businessUnit.Fax,
                Email = businessUnit.Email,
                Bsnr = businessUnit.Bsnr,
                EnableReleaseManagement = businessUnit.EnableReleaseManagement.GetValueOrDefault()
            };
        }

        public static explicit operator DbBusinessUnit(GalsavanBusinessUnit businessUnit)
        {
            return new DbBusinessUnit
            {
                Id = businessUnit.Id,
                Name = businessUnit.Name,
                Name2 = businessUnit.Name2,
                Street = businessUnit.Street,
                ZipCode = businessUnit.ZipCode,
                City = businessUnit.City,
                Phone = businessUnit.Phone,
                Fax = businessUnit.Fax,
                Email = businessUnit.Email,
                Bsnr = businessUnit.Bsnr,
                EnableReleaseManagement = businessUnit.EnableReleaseManagement,
            };
        }
    }
}
