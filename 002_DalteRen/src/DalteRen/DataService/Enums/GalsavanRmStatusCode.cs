namespace DalteRen.DataService.Enums {
    /// <summary>
    /// status of the alternatives of a package (PRO rmAlternatives, codes 0 to 11)
    /// </summary>
    public enum GalsavanRmStatusCode {
        /// <summary>
        /// Declaration order gives the codes 0 to 11 named in the summary. ProNoAlternatives is 12,
        /// outside that range.
        /// </summary>
        NnOk,
        NnAlternativeNorm,
        NnAlternativeNonNorm,
        NnAlternativeNormNonNorm,
        NxOk,
        NxAlternativeNorm,
        NxAlternativeNonNorm,
        NxAlternativeNormNonNorm,
        ClinicNotOk,
        ClinicAlternativeNorm,
        ClinicAlternativeNonNorm,
        ClinicAlternativeNormNonNorm,
        /// <summary>
        /// PRO knows no alternatives
        /// </summary>
        ProNoAlternatives
    }
}
