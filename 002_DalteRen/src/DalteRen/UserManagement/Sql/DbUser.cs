/*
 * Maps a row of d4d.user: contact and practice data, login data for an external service, a JSON UI
 * configuration, and links to other users, roles and business units. The StringLength values match
 * the maxLength of the columns that InitialCreate creates. Members without a StringLength become
 * text columns of any length.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql
{
    [Table("user", Schema = "d4d")]
    internal class DbUser : SqlEntity
    {
        public Boolean IsDalverex { get; set; }

        /// <summary>
        /// Nullable, unlike IsDalverex, so the column can hold no value at all (c.Boolean() without
        /// nullable: false).
        /// </summary>
        public Boolean? IsCare { get; set; }

        [StringLength(200)]
        public String UserName { get; set; }

        [StringLength(200)]
        public String Email { get; set; }

        [StringLength(200)]
        public String BillingEmail { get; set; }

        public Boolean IsActive { get; set; }

        public String Password { get; set; }

        [StringLength(200)]
        public String FirstName { get; set; }

        [StringLength(200)]
        public String LastName { get; set; }

        [StringLength(50)]
        public String PrescriberId { get; set; }

        [StringLength(100)]
        public String Salutation { get; set; }

        [StringLength(100)]
        public String Title { get; set; }

        public int? ProfessionId { get; set; }

        public int? DisciplineId { get; set; }

        [StringLength(100)]
        public String Phone { get; set; }

        [StringLength(200)]
        public String Street { get; set; }

        [StringLength(5)]
        public String ZipCode { get; set; }

        [StringLength(200)]
        public String City { get; set; }

        [StringLength(9)]
        public String Bsnr { get; set; }

        /// <summary>Die Arztnummern, durch Semikolon getrennt (GalsavanUser.DbLanr).</summary>
        public String Lanr { get; set; }

        [StringLength(200)]
        public String TelematikId { get; set; }

        /// <summary>
        /// Nine characters hold a single number. The semicolon-separated Lanr list has no length
        /// limit.
        /// </summary>
        [StringLength(9)]
        public String SelectedLanr { get; set; }

        [StringLength(9)]
        public String SelectedAssignedLanr { get; set; }

        public int? DalverexUserId { get; set; }

        public String DalverexPassword { get; set; }

        public DateTime? DalverexLoginTimeStamp { get; set; }

        public String DalverexGuid { get; set; }

        public String MedicSessionId { get; set; }

        public String CareFacilityId { get; set; }

        public String CareRefreshToken { get; set; }

        /// <summary>Die UiConfig als JSON.</summary>
        public String UiConfig { get; set; }

        /// <summary>
        /// Foreign key to another row of d4d.user itself. SelectedAssignedUser is its navigation
        /// property and is null when this ID is null.
        /// </summary>
        public int? SelectedAssignedUserID { get; set; }
        public virtual DbUser SelectedAssignedUser { get; set; }

        public int? SelectedBusinessUnitID { get; set; }
        public virtual DbBusinessUnit SelectedBusinessUnit { get; set; }

        /// <summary>
        /// Self-referencing many-to-many link stored in d4d.user_assigneduser. A cascade delete
        /// removes the link rows when either user is deleted.
        /// </summary>
        public virtual ICollection<DbUser> AssignedUsers { get; set; }
        public virtual ICollection<DbRole> Roles { get; set; }
        public virtual ICollection<DbBusinessUnit> BusinessUnits { get; set; }

        /// <summary>
        /// Fills the three collections with empty sets, so a new user can be linked before anything
        /// is loaded.
        /// </summary>
        public DbUser()
        {
            AssignedUsers = new HashSet<DbUser>();
            Roles = new HashSet<DbRole>();
            BusinessUnits = new HashSet<DbBusinessUnit>();
        }
    }
}
