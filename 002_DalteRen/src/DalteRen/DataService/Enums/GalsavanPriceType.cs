namespace DalteRen.DataService.Enums {
    /// <summary>
    /// available pricing types
    /// </summary>
    public enum GalsavanPriceType {
        /// <summary>
        /// The only pricing type besides Unknown. Its value is 0.
        /// </summary>
        Discount130B,
        /// <summary>
        /// unknown
        /// </summary>
        Unknown
    }
}
