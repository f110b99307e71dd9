namespace DalteRen.Data {
    /// <summary>
    /// enum for dosage import and export modes
    /// </summary>
    public enum DosageImportExportMode {
        /// <summary>
        /// import mode
        /// </summary>
        Import,
        /// <summary>
        /// full export mode
        /// </summary>
        Export,
        /// <summary>
        /// single export mode
        /// </summary>
        ExportSingle,
    }
}
