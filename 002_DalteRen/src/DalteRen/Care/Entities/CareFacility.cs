namespace DalteRen.Care.Entities
{
    /// <summary>
    /// Die Einrichtung (Care) des Benutzers, gehalten in der UiConfig.
    /// </summary>
    public sealed class CareFacility
    {
        public string? Name { get; set; }
    }
}
