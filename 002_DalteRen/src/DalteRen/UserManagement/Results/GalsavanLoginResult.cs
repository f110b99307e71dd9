namespace DalteRen.UserManagement.Results
{
    /// <summary>
    /// Result of a login (<see cref="GalsavanLogin"/>). No code names a value yet.
    /// </summary>
    public enum GalsavanLoginResult
    {
    }
}
