namespace DalteRen.DataService.Enums {
    /// <summary>
    /// type of a package in the search for alternatives
    /// </summary>
    public enum GalsavanRmPackageType {
        /// <summary>
        /// This is the sole member, so the default value 0 is None.
        /// </summary>
        None
    }
}
