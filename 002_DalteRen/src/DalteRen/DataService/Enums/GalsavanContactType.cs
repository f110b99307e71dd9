namespace DalteRen.DataService.Enums {
    /// <summary>
    /// contact types, somehow the same as in vosFrameworks: VosFramework.Data.ContactInfoType
    /// </summary>
    public enum GalsavanContactType {
        /// <summary>
        /// Notfall telephone
        /// </summary>
        PhoneEmergency,
        /// <summary>
        /// telephone
        /// </summary>
        Phone,
        /// <summary>
        /// fax
        /// </summary>
        Fax,
        /// <summary>
        /// email
        /// </summary>
        Email,
        /// <summary>
        /// web address
        /// </summary>
        Internet,
        /// <summary>
        /// telex
        /// </summary>
        Telex,
        /// <summary>
        /// unknown
        /// </summary>
        Unknown
    }
}
