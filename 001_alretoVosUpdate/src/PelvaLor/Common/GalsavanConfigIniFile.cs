/*
 * Reads the database connection settings from an INI file into a SqlConnectionString and logs
 * them. OnLoad overrides the IniDataFile hook and receives the parsed file, and the result is
 * exposed through ConnectionString for other code to read.
 */
using System;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.FileFormats.Ini;
using ValbeRia.IO;
using ValbeRia.Logging;
using ValbeRia.Sql;

namespace PelvaLor.Common;

public sealed class GalsavanConfigIniFile : IniDataFile
{
    public SqlConnectionString? ConnectionString { get; set; }

    public GalsavanConfigIniFile(string path, bool loadFile) : base(path, loadFile) { }
    protected override void OnLoad(IniFile ini)
    {
        // Assigned before the section lookup, so ConnectionString is an empty, non-null instance
        // when no usable "database" section is found.
        ConnectionString         = new SqlConnectionString();
        // The lookup runs inside CSharp.Try, and its result is checked for null below; when it is
        // null, the empty connection string from the line above stays in place.
        var paramsSection        = CSharp.Try(() => ini.Sections["database", true]);
        if (paramsSection != null)
        {
            // Only the port text goes through ToInt32OrDefault; server, username, password and
            // database are passed as the raw property strings.
            ConnectionString = new SqlConnectionString(paramsSection.Properties["server",   true].Value,
                                                       paramsSection.Properties["username", true].Value,
                                                       paramsSection.Properties["password", true].Value,
                                                       paramsSection.Properties["database", true].Value,
                                                       paramsSection.Properties["port", true].Value.ToInt32OrDefault());
            // The logged message includes host, username, database and port but leaves out the
            // password.
            Log.Write(LogEntrySeverity.Info, LogEntrySource.Application,
                      message: $"ConnectionString server = {ConnectionString.Host} username = {ConnectionString.Username} database = {ConnectionString.Database} Port = {ConnectionString.Port}");
        }
    }
    protected override IniFile OnSave() => throw new NotImplementedException();
}
