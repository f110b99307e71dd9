using Newtonsoft.Json;

using DalteRen.Care.Results;

namespace DalteRen.Care
{
    /// <summary>
    /// Abstraction of Care response object.
    /// </summary>
    public abstract class CareResponse
        : ICareResponse
    {
        /// <inheritdoc />
        public string? Message { get; set; }

        /// <inheritdoc />
        public int ErrorCode { get; set; }

        /// <inheritdoc />
        public string? Details { get; set; }

        /// <inheritdoc />
        public CareValidationError[]? ValidationErrors { get; set; }

        /// <inheritdoc />
        public CareResponseStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Derived responses that pass no status count as Success until Status is set later, for
        /// example when a deserializer fills it from the payload.
        /// </summary>
        public CareResponse()
        {
            Status = CareResponseStatus.Success;
        }

        public CareResponse(CareResponseStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// All values are stored as given, with no null checks, so ValidationErrors may stay null
        /// even when Status is not Success.
        /// </summary>
        public CareResponse(string? message, int errorCode, string? details, CareValidationError[]? validationErrors, CareResponseStatus status)
        {
            Message = message;
            ErrorCode = errorCode;
            Details = details;
            ValidationErrors = validationErrors;
            Status = status;
        }
    }

    /// <summary>
    /// The validation error.
    /// </summary>
    public sealed class CareValidationError
    {
        /// <summary>
        /// Gets validation type.
        /// </summary>
        public string? Validation { get; set; }

        /// <summary>
        /// Gets error code.
        /// </summary>
        public string? Code { get; set; }

        /// <summary>
        /// Gets property path.
        /// </summary>
        public object[]? Path { get; set; }

        /// <summary>
        /// Gets validation message.
        /// </summary>
        public string? Message { get; set; }

        /// <summary>
        /// The expected value.
        /// </summary>
        public string? Expected { get; set; }

        /// <summary>
        /// The recieved value.
        /// </summary>
        public string? Recieved { get; set; }
    }
}
