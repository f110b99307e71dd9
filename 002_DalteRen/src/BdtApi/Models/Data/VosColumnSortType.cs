namespace DalteRen.DataService.Enums {
    /// <summary>
    /// Method to order query results
    /// </summary>
    public enum VosColumnSortType {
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
