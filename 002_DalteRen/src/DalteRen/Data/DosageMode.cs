namespace DalteRen.Data {
    /// <summary>
    /// enum fro diffent modes of a dosage element
    /// </summary>
    public enum DosageMode {
        /// <summary>
        /// no specification
        /// </summary>
        None,
        /// <summary>
        /// default mode - specific values are used
        /// </summary>
        Default,
        /// <summary>
        /// free text mode - DosageText is used
        /// </summary>
        Text,
        /// <summary>
        /// dosage by schema
        /// </summary>
        Schema,
        /// <summary>
        /// no specification but marked that the dosage details are not required
        /// </summary>
        NoneNotRequired
    }
}
