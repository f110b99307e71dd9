namespace DalteRen.Update
{
    /// <summary>
    /// Die Systeme, die über den Update-Server aktualisiert werden (Name = Verzeichnis und Eintrag in Update.json).
    /// </summary>
    public enum GalsavanUpdateSystem
    {
        /// <summary>
        /// Member names appear verbatim in download URLs and must match Name entries in
        /// Update.json.
        /// </summary>
        Galsavan,
        GalsavanCare,
        Pro7,
        EasyTi,
        UpdateService,
        /// <summary>Die Anwendung alreto (alreto.exe): sie wird mit dem Paket Galsavan aktualisiert.</summary>
        AlreTo
    }
}
