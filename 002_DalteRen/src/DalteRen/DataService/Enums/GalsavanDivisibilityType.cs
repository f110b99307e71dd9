namespace DalteRen.DataService.Enums {
    /// <summary>
    /// defines how the product may be divided
    /// </summary>
    public enum GalsavanDivisibilityType {
        /// <summary>
        /// can be broken in equal parts
        /// </summary>
        Equal,
        /// <summary>
        /// must be swallowed as a whole
        /// </summary>
        Swallow,
        /// <summary>
        /// unkown
        /// </summary>
        Unknown
    }
}
