using System;
using System.IO;
using DalteRen.Configuration;
using GalsavanFramework;
using GalsavanFramework.Extensions;
using GalsavanFramework.IO.FileFormats.Ini;
using ValbeRia.IO;
using ValbeRia.Json;

namespace PelvaLor.Common;

/// <summary>
/// Die Einstellungen des Update-Dienstes: Abschnitt [update] der Konfigurationsdatei.
/// </summary>
public sealed class UpdateConfig : IniDataFile
{
    /// <summary>Adresse des Update-Servers (GalsavanUpdate); leer: der Server des Herstellers.</summary>
    public string UpdateUrl { get; set; }

    /// <summary>Name des Windows-Dienstes der Pro-Daten.</summary>
    public string ProServiceName { get; set; }

    public UpdateBranch ProBranch { get; set; }

    public UpdateBranch VosBranch { get; set; }

    public bool DownloadUpdateAfterUpdateCheck { get; set; }

    /// <summary>Uhrzeit der Installation.</summary>
    public TimeSpan InstallTime { get; set; }

    /// <summary>Ordner für die Downloads; leer: je Download ein neuer temporärer Ordner.</summary>
    public string DownloadFolder { get; set; }

    /// <summary>Installationsordner der Anwendung (data4doc.exe oder alreto.exe, app\app_VERSION).</summary>
    public string MainAppDirectory { get; set; }

    public VosUpdateSystem MainAppSystem { get; set; }

    /// <summary>Ordner für die Daten des Dienstes (updateStore.json, proMetaData.json).</summary>
    public string DataDirectory { get; set; }

    /// <summary>Version und Datenstand der installierten Pro-Daten (proMetaData.json im Datenordner).</summary>
    public VosProMetaData ProMetaData
    {
        // The file is read on every access and gives null while it does not exist. Changes to the
        // returned object are only written when it is assigned back.
        get => File.Exists(ProMetaDataPath) ? JSerialize.Deserialize<VosProMetaData>(File.ReadAllText(ProMetaDataPath)) : null;
        set => File.WriteAllText(ProMetaDataPath, JSerialize.Serialize(value));
    }

    /// <summary>
    /// Goes through AppDataDirectory, so the data directory exists before each read or write.
    /// </summary>
    private string ProMetaDataPath => Path.Combine(Service.AppDataDirectory(), "proMetaData.json");

    public UpdateConfig(string path, bool loadFile) : base(path, loadFile) { }

    protected override void OnLoad(IniFile ini)
    {
        // A missing [update] section acts as an empty one, so every key below takes its default.
        var update = CSharp.Try(() => ini.Sections["update", true]) ?? new IniSection("update");
        UpdateUrl = update.Properties["url", true].Value.ToNullIfEmpty();
        ProServiceName = update.Properties["pro_service", true].Value;
        // An empty or unknown branch description falls back to Release.
        ProBranch = update.Properties["pro_branch", true].Value.FindValueByDescription<UpdateBranch>() ?? UpdateBranch.Release;
        VosBranch = update.Properties["vos_branch", true].Value.FindValueByDescription<UpdateBranch>() ?? UpdateBranch.Release;
        // The default is "yes". A value that is not a boolean also gives true.
        DownloadUpdateAfterUpdateCheck = update.Properties["download_after_check", true, "yes"].BooleanValue ?? true;
        // TimeSpan.Parse throws on a malformed install_time, which aborts loading. The default
        // "03:00" is three hours after midnight.
        InstallTime = TimeSpan.Parse(update.Properties["install_time", true, "03:00"].Value);
        DownloadFolder = update.Properties["download_folder", true].Value.ToNullIfEmpty();
        MainAppDirectory = update.Properties["main_app_directory", true].Value;
        MainAppSystem = update.Properties["main_app_system", true].Value.FindValueByDescription<VosUpdateSystem>() ?? VosUpdateSystem.Galsavan;
        // An empty data_directory falls back to GALRAVIO\UpdateService under the common
        // application data folder.
        DataDirectory = update.Properties["data_directory", true].Value.ToNullIfEmpty()
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GALRAVIO", "UpdateService");
    }

    protected override IniFile OnSave() => throw new NotImplementedException();
}
