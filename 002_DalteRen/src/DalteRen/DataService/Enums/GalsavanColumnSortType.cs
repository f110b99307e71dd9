namespace DalteRen.DataService.Enums {
    /// <summary>
    /// Method to order query results
    /// </summary>
    public enum GalsavanColumnSortType {
        /// <summary>
        /// no odering
        /// </summary>
        None,
        /// <summary>
        /// queryresults are ordered ascending
        /// </summary>
        Ascending,
        /// <summary>
        /// queryresults are ordered descending
        /// </summary>
        Descending
    }
}
