namespace ValbeRia.Fhir
{
    public class FhirOperationResult
    {
        /// <summary>
        /// Gets or sets the state of the operation state.
        /// </summary>
        public FhirOperationState State { get; set; }

        /// <summary>
        /// Gets or sets the result entity.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets the message describing the operation result.
        /// </summary>
        public string Message { get; set; }

        public bool IsR4 { get; set; }

        public FhirOperationResult()
        {
            // State begins as Undefined until the operation assigns one; Data and Message stay
            // null until set.
            this.State = FhirOperationState.Undefined;
        }
    }
}
