namespace DalteRen.DataService.Enums {
    /// <summary>
    /// available pricing types
    /// </summary>
    public enum VosPriceType {
        Discount130B,
        /// <summary>
        /// unknown
        /// </summary>
        Unknown
    }
}
