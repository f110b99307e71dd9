/*
 * Maps an INI file to typed server settings and back. OnLoad reads each named section, fills
 * defaults where a section or key yields nothing, and builds the two SQL connection strings.
 * OnSave rebuilds a complete IniFile from the current property values. Section lookups are wrapped
 * in Try and null-checked, so a missing section falls through to the defaults instead of stopping
 * the load. Which connection string the database sections feed depends on whether a databaseOld
 * section exists and, if not, on whether a postgresql data folder exists under the installation
 * path.
 */
using System.IO;

using DalteRen.Update;

using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.FileFormats.Ini;

using ValbeRia.IO;
using ValbeRia.Logging;
using ValbeRia.Sql;

using static GalsavanFramework.CSharp;

namespace DalteRen.Configuration
{
    /// <summary>
    ///     Serverkonfigurationsdatei.
    /// </summary>
    public sealed class ServerConfig
        : ValbeRia.IO.IniDataFile
    {
        /// <summary>
        ///     Aktualisierungskanal
        /// </summary>
        public UpdateBranch
            UpdateBranch { get; set; }

        /// <summary>
        ///     URL der Dalverex-API.
        /// </summary>
        public string? DalverexUrl { get; set; }

        /// <summary>
        ///     Token der Dalverex-API.
        /// </summary>
        public string? DalverexToken { get; set; }

        /// <summary>
        ///     URL der Medic-API.
        /// </summary>
        public string? MedicUrl { get; set; }

        /// <summary>
        ///     Partner-ID für die Medic-API.
        /// </summary>
        public string? MedicPartnerId { get; set; }

        /// <summary>
        /// Has no fallback: it stays null when the mpi_pro section is absent or gives no url.
        /// </summary>
        public string? ProUrl { get; set; }

        /// <summary>
        /// Always ends up with a number after load. For example, a missing section, a missing key
        /// or a text such as "abc" each give 60.
        /// </summary>
        public int ProTimeout { get; set; }

        /// <summary>
        ///     TRUE, wenn Fhir-Bundles nicht gelöscht werden.
        /// </summary>
        public bool FhirDoNotDeleteBundle { get; set; }

        /// <summary>
        ///     TRUE, wenn E-Rezept erlaubt ist.
        /// </summary>
        public bool ElectronicPrescriptionEnabled { get; set; }

        /// <summary>
        /// Read from the easy_ti section; a local address is filled in only when that read leaves
        /// it null.
        /// </summary>
        public string? EasyTiUrl { get; set; }

        /// <summary>
        ///     TRUE, wenn DiGa-Modus ist.
        /// </summary>
        public bool DigaModeEnabled { get; set; }

        /// <summary>
        /// Read from the care section's user_session key; it stays false when the care section is
        /// absent.
        /// </summary>
        public bool UserSessionModeEnabled { get; set; }

        /// <summary>
        ///     Verbindungsdaten.
        /// </summary>
        public SqlConnectionString
            ConnectionString { get; set; } = null!;

        /// <summary>
        ///     Verbindungsdaten der MS-SQL-Datenbank.
        /// </summary>
        public SqlConnectionString
            ConnectionStringMsSql { get; set; } = null!;

        /// <summary>
        ///     URL der Care-API.
        /// </summary>
        public string? CareUrl { get; set; }

        /// <summary>
        /// Both arguments go unchanged to the IniDataFile base class, which holds the file path and
        /// the loadFile choice.
        /// </summary>
        public ServerConfig(string path, bool loadFile)
            : base(path, loadFile)
        {
        }

        /// <inheritdoc />
        protected override void OnLoad(IniFile ini)
        {
            // The fallback branch comes from the assembly's configuration, matched against
            // UpdateBranch descriptions; GetValueOrDefault gives the enum's default value when no
            // description matches.
            var cfg_version = ApplicationBase.Process.AssemblyConfiguration.FindValueByDescription<UpdateBranch>()
                .GetValueOrDefault();
            var update = Try(() => ini.Sections["update"]);
            // The INI stores the branch as its description text, the same form OnSave writes with
            // GetDescription. Text that matches no description falls back to cfg_version, as does
            // a missing update section.
            UpdateBranch = update != null
                ? update.Properties["branch"].Value.FindValueByDescription<UpdateBranch>() ?? cfg_version
                : cfg_version;

            var dalverex = Try(() => ini.Sections["dalverex"]);
            // Both keys are read only when the section exists; otherwise they stay null for the
            // ??= defaults below.
            if (dalverex != null)
            {
                DalverexUrl = dalverex.Properties["url"]
                    .Value;
                DalverexToken = dalverex.Properties["token"]
                    .Value;
            }

            // ??= replaces only null, so any non-null value read from the file is kept, even an
            // empty one.
            DalverexUrl ??= "https://vidalid.gelbe-liste.de/api/v2/";
            DalverexToken ??= "YOUR_DALVEREX_TOKEN";

            // Follows the same pattern as the dalverex section: read both keys if present, then
            // fill the nulls.
            var medic = Try(() => ini.Sections["medic"]);
            if (medic != null)
            {
                MedicUrl = medic.Properties["url"]
                    .Value;
                MedicPartnerId = medic.Properties["partner_id"]
                    .Value;
            }

            MedicUrl ??= "https://mpi.med-i-cloud.ws/medic/1/";
            MedicPartnerId ??= "YOUR_MEDIC_PARTNER_ID";

            var pro = Try(() => ini.Sections["mpi_pro"]);
            if (pro != null)
            {
                ProUrl = pro.Properties["url"]
                    .Value;
                // Two fallbacks cover different cases. defaultValue "60" covers a missing key, and
                // ?? 60 covers text that ToInt32OrNull cannot parse.
                ProTimeout = pro.Properties["timeout",
                        defaultValue: "60"
                    ]
                    .Value
                    .ToInt32OrNull() ?? 60;
            }
            else
            {
                // Without the mpi_pro section the timeout still gets 60, so OnSave never writes an
                // unset value.
                ProTimeout = 60;
            }

            var care = Try(() => ini.Sections["care"]);
            if (care != null)
            {
                CareUrl = care.Properties["url"].Value;
                // BooleanValue is nullable; ?? false turns an unreadable value into false, as does
                // the "no" default for a missing key.
                UserSessionModeEnabled = care.Properties["user_session",
                    defaultValue: "no"
                ].BooleanValue ?? false;
            }

            CareUrl ??= "https://api.data4care.de/";

            var fhir = Try(() => ini.Sections["fhir"]);
            if (fhir != null)
            {
                // Stays false unless the fhir section explicitly enables it.
                FhirDoNotDeleteBundle = fhir.Properties["do_not_delete_bundle",
                    defaultValue: "no"
                ].BooleanValue ?? false;
            }

            var easyTi = Try(() => ini.Sections["easy_ti"]);
            if (easyTi != null)
            {
                // The enabled flag and the url are independent. The url gets its default below
                // even when e-prescription is off.
                ElectronicPrescriptionEnabled = easyTi.Properties["enabled",
                    defaultValue: "no"
                ].BooleanValue ?? false;
                EasyTiUrl = easyTi.Properties["url"].Value;
            }

            EasyTiUrl ??= "https://localhost:8443/";

            var diga = Try(() => ini.Sections["diga"]);
            if (diga != null)
            {
                // Stays false when the diga section is missing, which matches OnSave omitting that
                // section when the flag is false.
                DigaModeEnabled = diga.Properties["enabled",
                    defaultValue: "no"
                ].BooleanValue ?? false;
            }

            // Both properties start as fresh empty instances, so neither is null after load even
            // if no database section matches. OnSave reads Host, Username and the other fields of
            // both without checks.
            ConnectionStringMsSql = new SqlConnectionString();
            ConnectionString = new SqlConnectionString();

            // There are three layouts. If databaseOld exists, it feeds ConnectionStringMsSql and
            // database feeds ConnectionString. Otherwise database feeds ConnectionString when the
            // postgresql data folder exists, and ConnectionStringMsSql when it does not.
            if (!ini.Sections.HasSection("databaseOld"))
            {
                Log.Write("databaseOld section doesn't exists.");

                // The existence of this folder under the registry installation path is the only
                // thing that tells the two engines apart when databaseOld is absent.
                var pgFolder = Path.Combine(GalsavanUpdate.GetInstallationPathFromRegistry(), "postgresql", "data");
                if (Directory.Exists(pgFolder))
                {
                    var databasePostgreSQL = Try(() => ini.Sections["database"]);
                    if (databasePostgreSQL != null)
                    {
                        // The password is decrypted inside Try. If Try yields null, null is passed
                        // on; the ! only suppresses the nullable warning. The port is parsed with
                        // ToInt32OrDefault instead of failing on bad text.
                        ConnectionString = new SqlConnectionString(
                            databasePostgreSQL.Properties["server"].Value
                            , databasePostgreSQL.Properties["username"].Value
                            , Try(() => StaticEncryption.DecryptString(databasePostgreSQL.Properties["password"].Value))!
                            , databasePostgreSQL.Properties["database"].Value, databasePostgreSQL.Properties["port"].Value.ToInt32OrDefault()
                        );

                        // Logs host, username, database and port, but not the password.
                        Log.Write($@"ConnectionString server = {ConnectionString.Host} username = {ConnectionString.Username} database = {ConnectionString.Database} Port = {ConnectionString.Port}");
                    }
                }
                else
                {
                    var databaseMsSql = Try(() => ini.Sections["database"]);
                    if (databaseMsSql != null)
                    {
                        // The port is fixed at 0 for the MS SQL string, so any port key in this
                        // section is ignored.
                        ConnectionStringMsSql = new SqlConnectionString(
                            databaseMsSql.Properties["server"].Value
                            , databaseMsSql.Properties["username"].Value
                            , Try(() => StaticEncryption.DecryptString(databaseMsSql.Properties["password"].Value))!
                            , databaseMsSql.Properties["database"].Value, 0
                        );

                        Log.Write($@"ConnectionStringMsSql server = {ConnectionStringMsSql.Host} username = {ConnectionStringMsSql.Username} database = {ConnectionStringMsSql.Database} Port = {ConnectionStringMsSql.Port}");
                    }
                }
            }
            else
            {
                Log.Write("databaseOld section exists.");
                var databaseOld = Try(() => ini.Sections["databaseOld"]);
                if (databaseOld != null)
                {
                    // Built the same way as the MS SQL branch above, with the port fixed at 0.
                    ConnectionStringMsSql = new SqlConnectionString(
                        databaseOld.Properties["server"].Value
                        , databaseOld.Properties["username"].Value
                        , Try(() => StaticEncryption.DecryptString(databaseOld.Properties["password"].Value))!
                        , databaseOld.Properties["database"].Value, 0
                    );

                    Log.Write($@"ConnectionStringMsSql server = {ConnectionStringMsSql.Host} username = {ConnectionStringMsSql.Username} database = {ConnectionStringMsSql.Database} Port = {ConnectionStringMsSql.Port}");
                }

                var database = Try(() => ini.Sections["database"]);
                if (database != null)
                {
                    // The database section still feeds ConnectionString here, with its port
                    // parsed, alongside the databaseOld data.
                    ConnectionString = new SqlConnectionString(
                        database.Properties["server"].Value
                        , database.Properties["username"].Value
                        , Try(() => StaticEncryption.DecryptString(database.Properties["password"].Value))!
                        , database.Properties["database"].Value, database.Properties["port"].Value.ToInt32OrDefault()
                    );

                    Log.Write($@"ConnectionString server = {ConnectionString.Host} username = {ConnectionString.Username} database = {ConnectionString.Database} Port = {ConnectionString.Port}");
                }
            }
        }

        /// <inheritdoc />
        protected override IniFile OnSave()
        {
            // Every section except diga is always written, including both database and
            // databaseOld. After a save the next load therefore always takes the databaseOld
            // branch, whichever layout was read. Passwords go through ToNullIfEmpty, so an empty
            // password is encrypted as null. No port is written for databaseOld, matching OnLoad's
            // fixed 0.
            var ini = new IniFile(new[]
                {
                    new IniSection("update", new[]
                    {
                        new IniProperty("branch",
                            UpdateBranch.GetDescription()
                        )
                    }),
                    new IniSection("dalverex", new[]
                    {
                        new IniProperty("url",
                            DalverexUrl
                        ),
                        new IniProperty("token",
                            DalverexToken
                        )
                    }),
                    new IniSection("medic", new[]
                    {
                        new IniProperty("url",
                            MedicUrl
                        ),
                        new IniProperty("partner_id",
                            MedicPartnerId
                        )
                    }),
                    new IniSection("mpi_pro", new[]
                    {
                        new IniProperty("url",
                            ProUrl
                        ),
                        new IniProperty("timeout",
                            ProTimeout
                        )
                    }),
                    new IniSection("care", new[]
                    {
                        new IniProperty("url",
                            CareUrl
                        ),
                        new IniProperty("user_session",
                            UserSessionModeEnabled
                        )
                    }),
                    new IniSection("fhir", new[]
                    {
                        new IniProperty("do_not_delete_bundle",
                            FhirDoNotDeleteBundle
                        )
                    }),
                    new IniSection("easy_ti", new[]
                    {
                        new IniProperty("enabled",
                            ElectronicPrescriptionEnabled
                        ),
                        new IniProperty("url",
                            EasyTiUrl
                        )
                    }),
                    new IniSection("database", new[]
                    {
                        new IniProperty("server",
                            ConnectionString.Host
                        ),
                        new IniProperty("username",
                            ConnectionString.Username
                        ),
                        new IniProperty("password",
                            StaticEncryption.EncryptString(ConnectionString.Password.ToNullIfEmpty())
                        ),
                        new IniProperty("database",
                            ConnectionString.Database
                        ),
                        new IniProperty("port",
                            ConnectionString.Port
                        )
                    }),
                    new IniSection("databaseOld", new[]
                    {
                        new IniProperty("server",
                            ConnectionStringMsSql.Host
                        ),
                        new IniProperty("username",
                            ConnectionStringMsSql.Username
                        ),
                        new IniProperty("password",
                            StaticEncryption.EncryptString(ConnectionStringMsSql.Password.ToNullIfEmpty())
                        ),
                        new IniProperty("database",
                            ConnectionStringMsSql.Database
                        )
                    })
                }
            );

            // The diga section is written only when the mode is on. Leaving it out when off loads
            // back as false, so nothing is lost.
            if (DigaModeEnabled)
            {
                ini.Sections.Add(new IniSection("diga", new[]
                {
                    new IniProperty("enabled",
                        DigaModeEnabled
                    )
                }));
            }

            return ini;
        }
    }
}
