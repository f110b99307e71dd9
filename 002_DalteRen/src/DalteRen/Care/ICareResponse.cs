using DalteRen.Care.Results;

namespace DalteRen.Care
{
    /// <summary>
    /// Response of the Care service.
    /// </summary>
    public interface ICareResponse
    {
        /// <summary>
        /// Message of the response.
        /// </summary>
        string? Message { get; set; }

        /// <summary>
        /// Error code, 0 without error.
        /// </summary>
        int ErrorCode { get; set; }

        /// <summary>
        /// Details of the error.
        /// </summary>
        string? Details { get; set; }

        /// <summary>
        /// Validation errors of the request.
        /// </summary>
        CareValidationError[]? ValidationErrors { get; set; }

        /// <summary>
        /// Status of the response.
        /// </summary>
        CareResponseStatus Status { get; set; }
    }
}
