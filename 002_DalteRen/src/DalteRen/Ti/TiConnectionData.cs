/*
 * Pairs a user name and password for a TI connection and defines string keys for related settings.
 */
namespace DalteRen.Ti;

/// <summary>
/// Information needed to connect to a TI connection
/// </summary>
public sealed class TiConnectionData
{
    /// <summary>
    /// These keys are constants, so their values are fixed at compile time and copied into any
    /// assembly that uses them.
    /// </summary>
    public const string UserNameKey = "Ti.UserName";
    public const string AuthKey = "Ti.Auth";
    public const string LogKey = "Ti.Log";
    public const string LogCardsKey = "Ti.CardsLog";
    public string Username { get; set; }
    public string Password { get; set; }

    /// <summary>
    /// Stores both values as given, with no null or empty check.
    /// </summary>
    public TiConnectionData(string username, string password)
    {
        Username = username;
        Password = password;
    }
}
