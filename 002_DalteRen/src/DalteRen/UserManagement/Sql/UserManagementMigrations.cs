/*
 * Configures Entity Framework code-first migrations for UserManagementModel and defines
 * InitialCreate, which creates the tables, keys and indexes of the d4d schema. Automatic
 * migrations are off, so the schema changes only through migration classes like this one. After
 * the database is brought up to date, the migrator calls Seed. InitialCreate reports the current
 * code model as its target, and Entity Framework compares later model changes against that target.
 */
using System;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.IO;
using System.IO.Compression;
using System.Xml;
using DalteRen.UserManagement.Migration;
using ValbeRia.Sql;

namespace DalteRen.UserManagement.Sql;

/// <summary>
/// Die Migrationen der Benutzerverwaltung (MigrateDatabaseToLatestVersion im UserManagementModel).
/// Nach jeder Migration werden Berechtigungen, Administratoren-Rolle und Praxis angelegt, soweit sie fehlen.
/// </summary>
internal sealed class UserManagementMigrations : DbMigrationsConfiguration<UserManagementModel>
{
	public UserManagementMigrations()
	{
		// With this off, a model change that no migration covers makes the update throw
		// AutomaticMigrationsDisabledException instead of altering tables on its own.
		AutomaticMigrationsEnabled = false;
	}

	protected override void Seed(UserManagementModel context)
	{
		DataMigration.SeedData(context);
	}
}

/// <summary>
/// Legt die Tabellen des Schemas d4d an.
/// Das Zielmodell der Migration ist das Modell, wie es der Code festlegt (UserManagementModel).
/// </summary>
internal sealed class InitialCreate : DbMigration, IMigrationMetadata
{
	/// <summary>
	/// Entity Framework orders migrations by this Id and records it in its migration history table.
	/// Changing the Id makes the migration look new to databases that have already run it.
	/// </summary>
	string IMigrationMetadata.Id => "202401010000000_InitialCreate";

	/// <summary>
	/// Null means there is no model before this migration, as it is the first one.
	/// </summary>
	string IMigrationMetadata.Source => null;

	string IMigrationMetadata.Target
	{
		// Serializes the model as EDMX, compresses it with GZip and encodes the bytes as Base64.
		// That is the form Entity Framework keeps in its history table to detect later model
		// changes.
		get
		{
			// Das Modell ist beim Migrieren bereits gebaut: der Kontext verbindet sich dafür nicht.
			using (var context = new UserManagementModel(new SqlConnectionString { Host = "localhost" }, false))
			using (var stream = new MemoryStream())
			{
				// The GZip stream must be disposed before ToArray so that its final compressed
				// block is written. Disposing it also closes the MemoryStream, and ToArray still
				// works on a closed MemoryStream.
				using (var gzip = new GZipStream(stream, CompressionMode.Compress))
				using (var writer = XmlWriter.Create(gzip, new XmlWriterSettings { Indent = true }))
				{
					EdmxWriter.WriteEdmx(context, writer);
				}
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}

	/// <summary>
	/// Creates tables in dependency order: a table that a foreign key references, such as
	/// businessunit for user, exists before the table that references it.
	/// </summary>
	public override void Up()
	{
		// Both foreign keys point back into this table without cascade delete. A business unit
		// that another row still names as parent or house list therefore cannot be deleted.
		CreateTable("d4d.businessunit", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				Name = c.String(nullable: false, maxLength: 200),
				Name2 = c.String(maxLength: 200),
				Street = c.String(maxLength: 200),
				ZipCode = c.String(maxLength: 5),
				City = c.String(maxLength: 200),
				Phone = c.String(maxLength: 100),
				Fax = c.String(maxLength: 100),
				Email = c.String(maxLength: 200),
				Bsnr = c.String(maxLength: 9),
				ParentBusinessUnitID = c.Int(),
				HouseListBusinessUnitID = c.Int(),
				EnableReleaseManagement = c.Boolean()
			})
			.PrimaryKey(t => t.Id)
			.ForeignKey("d4d.businessunit", t => t.ParentBusinessUnitID)
			.ForeignKey("d4d.businessunit", t => t.HouseListBusinessUnitID)
			.Index(t => t.ParentBusinessUnitID)
			.Index(t => t.HouseListBusinessUnitID);

		// Column lengths follow the StringLength attributes of DbUser. The two foreign keys
		// reference another user and a business unit, both without cascade delete.
		CreateTable("d4d.user", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				IsDalverex = c.Boolean(nullable: false),
				IsCare = c.Boolean(),
				UserName = c.String(maxLength: 200),
				Email = c.String(maxLength: 200),
				BillingEmail = c.String(maxLength: 200),
				IsActive = c.Boolean(nullable: false),
				Password = c.String(),
				FirstName = c.String(maxLength: 200),
				LastName = c.String(maxLength: 200),
				PrescriberId = c.String(maxLength: 50),
				Salutation = c.String(maxLength: 100),
				Title = c.String(maxLength: 100),
				ProfessionId = c.Int(),
				DisciplineId = c.Int(),
				Phone = c.String(maxLength: 100),
				Street = c.String(maxLength: 200),
				ZipCode = c.String(maxLength: 5),
				City = c.String(maxLength: 200),
				Bsnr = c.String(maxLength: 9),
				Lanr = c.String(),
				TelematikId = c.String(maxLength: 200),
				SelectedLanr = c.String(maxLength: 9),
				SelectedAssignedLanr = c.String(maxLength: 9),
				DalverexUserId = c.Int(),
				DalverexPassword = c.String(),
				DalverexLoginTimeStamp = c.DateTime(),
				DalverexGuid = c.String(),
				MedicSessionId = c.String(),
				CareFacilityId = c.String(),
				CareRefreshToken = c.String(),
				UiConfig = c.String(),
				SelectedAssignedUserID = c.Int(),
				SelectedBusinessUnitID = c.Int()
			})
			.PrimaryKey(t => t.Id)
			.ForeignKey("d4d.user", t => t.SelectedAssignedUserID)
			.ForeignKey("d4d.businessunit", t => t.SelectedBusinessUnitID)
			.Index(t => t.SelectedAssignedUserID)
			.Index(t => t.SelectedBusinessUnitID);

		CreateTable("d4d.role", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				Name = c.String(nullable: false, maxLength: 200),
				IsDefault = c.Boolean(nullable: false)
			})
			.PrimaryKey(t => t.Id);

		CreateTable("d4d.privilege", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				Name = c.String(nullable: false, maxLength: 200)
			})
			.PrimaryKey(t => t.Id);

		// Holds the rows that DbMaintenance maps. Message is capped at 1000 characters, as in that
		// class.
		CreateTable("d4d.maintenance", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				StartTime = c.DateTime(),
				EndTime = c.DateTime(),
				Exit = c.Boolean(nullable: false),
				CanAdminLogin = c.Boolean(nullable: false),
				Timer = c.Int(),
				Message = c.String(maxLength: 1000)
			})
			.PrimaryKey(t => t.Id);

		CreateTable("d4d.dictionaryvalue", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				Key = c.String(nullable: false, maxLength: 200),
				Value = c.String()
			})
			.PrimaryKey(t => t.Id);

		// Type holds the integer value of UpdateServiceCommandType. Time is a time column for the
		// nullable TimeSpan member.
		CreateTable("d4d.updateservicecommand", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				Type = c.Int(nullable: false),
				Content = c.String(),
				Time = c.Time(),
				HasErros = c.Boolean(nullable: false),
				CreationDate = c.DateTime(nullable: false)
			})
			.PrimaryKey(t => t.Id);

		CreateTable("d4d.workstation", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				HardwareId = c.String(),
				MachineName = c.String(),
				ExtensionNumber = c.String(),
				Notes = c.String(),
				UiConfig = c.String(),
				IsServer = c.Boolean(nullable: false),
				CareRefreshToken = c.String()
			})
			.PrimaryKey(t => t.Id);

		// Deleting a workstation also deletes its sessions through the cascade on WorkstationId.
		CreateTable("d4d.workstationsession", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				WorkstationId = c.Int(nullable: false),
				CreationDate = c.DateTime(nullable: false),
				LastLoginDate = c.DateTime(nullable: false)
			})
			.PrimaryKey(t => t.Id)
			.ForeignKey("d4d.workstation", t => t.WorkstationId, cascadeDelete: true)
			.Index(t => t.WorkstationId);

		// Stores a hardware ID value and a signature per machine name. All three are optional text
		// columns.
		CreateTable("d4d.hardware_ids", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				MachineName = c.String(),
				HardwareIdValue = c.String(),
				Signature = c.String()
			})
			.PrimaryKey(t => t.Id);

		// Stores binary key data per machine name and key type.
		CreateTable("d4d.crypto_keys", c => new
			{
				Id = c.Int(nullable: false, identity: true),
				MachineName = c.String(),
				KeyType = c.String(),
				KeyData = c.Binary()
			})
			.PrimaryKey(t => t.Id);

		// Join table of the user-to-user assignment. The composite key allows each pair only once,
		// and the cascades on both columns remove the link when either user is deleted.
		CreateTable("d4d.user_assigneduser", c => new
			{
				UserID = c.Int(nullable: false),
				AssignedUserID = c.Int(nullable: false)
			})
			.PrimaryKey(t => new { t.UserID, t.AssignedUserID })
			.ForeignKey("d4d.user", t => t.UserID, cascadeDelete: true)
			.ForeignKey("d4d.user", t => t.AssignedUserID, cascadeDelete: true)
			.Index(t => t.UserID)
			.Index(t => t.AssignedUserID);

		// Join table of users and roles. It follows the same rules: each pair once, removed with
		// either side.
		CreateTable("d4d.user_role", c => new
			{
				UserID = c.Int(nullable: false),
				RoleID = c.Int(nullable: false)
			})
			.PrimaryKey(t => new { t.UserID, t.RoleID })
			.ForeignKey("d4d.user", t => t.UserID, cascadeDelete: true)
			.ForeignKey("d4d.role", t => t.RoleID, cascadeDelete: true)
			.Index(t => t.UserID)
			.Index(t => t.RoleID);

		// Join table of users and business units, following the same scheme.
		CreateTable("d4d.user_businessunit", c => new
			{
				UserID = c.Int(nullable: false),
				BusinessUnitID = c.Int(nullable: false)
			})
			.PrimaryKey(t => new { t.UserID, t.BusinessUnitID })
			.ForeignKey("d4d.user", t => t.UserID, cascadeDelete: true)
			.ForeignKey("d4d.businessunit", t => t.BusinessUnitID, cascadeDelete: true)
			.Index(t => t.UserID)
			.Index(t => t.BusinessUnitID);

		// Join table of roles and privileges. Deleting a role or a privilege drops its links but
		// leaves the other side in place.
		CreateTable("d4d.role_privilege", c => new
			{
				RoleID = c.Int(nullable: false),
				PrivilegeID = c.Int(nullable: false)
			})
			.PrimaryKey(t => new { t.RoleID, t.PrivilegeID })
			.ForeignKey("d4d.role", t => t.RoleID, cascadeDelete: true)
			.ForeignKey("d4d.privilege", t => t.PrivilegeID, cascadeDelete: true)
			.Index(t => t.RoleID)
			.Index(t => t.PrivilegeID);
	}
}
