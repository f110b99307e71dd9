/*
 * Outcome codes for Dalverex login, user creation, user update and password reset; update
 * distinguishes only Success from Error.
 */
namespace DalteRen.Dalverex.Results
{
    public enum DalverexLoginResult
    {
        Success,
        LoginInvalid,
        Error
    }

    public enum DalverexCreateUserResult
    {
        Success,
        UserExists,
        Error
    }

    public enum DalverexUpdateUserResult
    {
        Success,
        Error
    }

    public enum DalverexResetPasswordResult
    {
        Success,
        UserNotFound,
        Error
    }
}
