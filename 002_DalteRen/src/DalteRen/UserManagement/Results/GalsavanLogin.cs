/*
 * Immutable outcome of a login attempt: a result code, optionally the user, and a flag saying the
 * server is not registered. Each constructor chains to the shorter one, so values not passed stay
 * null or false.
 */
using DalteRen.UserManagement.Entities;

namespace DalteRen.UserManagement.Results
{
    public class GalsavanLogin
    {
        public GalsavanLoginResult Result { get; private set; }

        public GalsavanUser User { get; private set; }

        public bool ServerIsNotRegistered { get; private set; }

        public GalsavanLogin(GalsavanLoginResult result)
        {
            Result = result;
        }

        public GalsavanLogin(GalsavanLoginResult result, GalsavanUser user)
            : this(result)
        {
            User = user;
        }

        public GalsavanLogin(GalsavanLoginResult result, GalsavanUser user, bool serverIsNotRegistered)
            : this(result, user)
        {
            ServerIsNotRegistered = serverIsNotRegistered;
        }
    }
}
