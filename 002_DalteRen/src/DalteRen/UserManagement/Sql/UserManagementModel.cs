/*
 * Entity Framework context for user management, exposing sets for users, roles, privileges,
 * business units, maintenance windows, workstations, sessions, hardware IDs and crypto keys. The
 * constructor connects through the given connection string and, unless told not to, registers a
 * migrate-to-latest initializer. OnModelCreating maps the relationships that conventions cannot
 * infer: join tables in the d4d schema, optional user selections, and the business-unit parent and
 * house-list links.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using DalteRen.UserManagement.Sql.Entities;
using ValbeRia.Logging;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql;

internal class UserManagementModel : DbContext
{
	public virtual DbSet<DbUser> UserSet { get; set; }

	public virtual DbSet<DbRole> RoleSet { get; set; }

	public virtual DbSet<DbPrivilege> PrivilegeSet { get; set; }

	public virtual DbSet<DbBusinessUnit> BusinessUnitSet { get; set; }

	public virtual DbSet<DbMaintenance> MaintenanceWindowSet { get; set; }

	public virtual DbSet<DbDictionaryValue> DictionaryValueSet { get; set; }

	public virtual DbSet<DbUpdateServiceCommand> UpdateServiceCommandSet { get; set; }

	public virtual DbSet<DbWorkstation> WorkstationSet { get; set; }

	public virtual DbSet<DbWorkStationSession> SessionSet { get; set; }

	public DbSet<DbHardwareId> HardwareIds { get; set; }

	public DbSet<DbCryptoKey> CryptoKeys { get; set; }

	public UserManagementModel(SqlConnectionString connectionString, bool enableDbMigration = true)
		: base(connectionString.AsString())
	{
		// Database.SetInitializer is static per context type, so a registration made by an earlier
		// instance stays in effect even when a later instance passes false.
		if (enableDbMigration)
		{
			// The true argument makes migrations use the connection of the context that triggered
			// them, not a configured default.
			Database.SetInitializer(new MigrateDatabaseToLatestVersion<UserManagementModel, UserManagementMigrations>(true));
		}
	}

	protected override void OnModelCreating(DbModelBuilder modelBuilder)
	{
		// The mapping body runs inside Log.Method. Entity Framework builds the model once per
		// context type and caches it.
		Log.Method((LogEntrySource)2, (System.Action)delegate
		{
			// Self-referencing many-to-many with no inverse navigation. Each join row holds UserID
			// for the owner and AssignedUserID for the assigned user.
			modelBuilder.Entity<DbUser>().HasMany((DbUser e) => e.AssignedUsers).WithMany()
				.Map(delegate(ManyToManyAssociationMappingConfiguration m)
				{
					m.ToTable("user_assigneduser", "d4d").MapLeftKey("UserID").MapRightKey("AssignedUserID");
				});
			// Optional, so SelectedAssignedUserID may be null. WithMany without an argument adds
			// no collection on the other side.
			modelBuilder.Entity<DbUser>().HasOptional((DbUser e) => e.SelectedAssignedUser).WithMany()
				.HasForeignKey((DbUser e) => e.SelectedAssignedUserID);
			modelBuilder.Entity<DbUser>().HasOptional((DbUser e) => e.SelectedBusinessUnit)
				.WithMany()
				.HasForeignKey((DbUser e) => e.SelectedBusinessUnitID);
			// Bidirectional mapping: DbRole.Users is the inverse, and both sides share the
			// user_role table.
			modelBuilder.Entity<DbUser>().HasMany((DbUser e) => e.Roles).WithMany((DbRole e) => e.Users)
				.Map(delegate(ManyToManyAssociationMappingConfiguration m)
				{
					m.ToTable("user_role", "d4d").MapLeftKey("UserID").MapRightKey("RoleID");
				});
			modelBuilder.Entity<DbUser>().HasMany((DbUser e) => e.BusinessUnits).WithMany((DbBusinessUnit e) => e.Users)
				.Map(delegate(ManyToManyAssociationMappingConfiguration m)
				{
					m.ToTable("user_businessunit", "d4d").MapLeftKey("UserID").MapRightKey("BusinessUnitID");
				});
			modelBuilder.Entity<DbRole>().HasMany((DbRole e) => e.Privileges).WithMany()
				.Map(delegate(ManyToManyAssociationMappingConfiguration m)
				{
					m.ToTable("role_privilege", "d4d").MapLeftKey("RoleID").MapRightKey("PrivilegeID");
				});
			// Forms a tree of units. A null ParentBusinessUnitID marks a root, and children load
			// through BusinessUnits.
			modelBuilder.Entity<DbBusinessUnit>().HasMany((DbBusinessUnit e) => e.BusinessUnits)
				.WithOptional((DbBusinessUnit e) => e.ParentBusinessUnit)
				.HasForeignKey((DbBusinessUnit e) => e.ParentBusinessUnitID);
			// A second, independent self-reference with its own foreign key, kept separate from
			// the parent link.
			modelBuilder.Entity<DbBusinessUnit>().HasOptional((DbBusinessUnit e) => e.HouseListBusinessUnit)
				.WithMany()
				.HasForeignKey((DbBusinessUnit e) => e.HouseListBusinessUnitID);
		});
	}
}
