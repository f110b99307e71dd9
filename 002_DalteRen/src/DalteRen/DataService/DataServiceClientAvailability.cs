namespace DalteRen.DataService {
    /// <summary>
    /// Availability of data services from an VOS-Client
    /// </summary>
    public enum DataServiceClientAvailability {
        /// <summary>
        /// the vos-datainterface and the connected database are accessible
        /// </summary>
        Online,
        /// <summary>
        /// vos-datainterface service is not accessible
        /// </summary>
        ProError,
        /// <summary>
        /// no connection configuration found
        /// </summary>
        ConfigurationNotFound,
        /// <summary>
        /// Online is member zero, so an unset field or default(DataServiceClientAvailability) reads
        /// as Online, not Error.
        /// </summary>
        Error
    }
}
