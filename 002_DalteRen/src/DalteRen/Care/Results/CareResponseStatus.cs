namespace DalteRen.Care.Results
{
    /// <summary>
    /// Status of a Care response.
    /// </summary>
    public enum CareResponseStatus
    {
        Success
    }
}
