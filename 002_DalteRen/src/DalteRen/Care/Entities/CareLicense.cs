namespace DalteRen.Care.Entities
{
    /// <summary>
    /// Die Care-Lizenz der Einrichtung, gehalten in der UiConfig.
    /// </summary>
    public sealed class CareLicense
    {
    }
}
