/*
 * Result of creating a Dalverex user: the outcome code, plus the created user, which stays null
 * when built with the result-only constructor.
 */
using DalteRen.Dalverex.Entities;

namespace DalteRen.Dalverex.Results
{
    public class DalverexCreateUser
    {
        public DalverexCreateUserResult Result { get; private set; }
        public DalverexUser User { get; private set; }

        public DalverexCreateUser(DalverexCreateUserResult result)
        {
            Result = result;
        }

        public DalverexCreateUser(DalverexCreateUserResult result, DalverexUser user)
            : this(result)
        {
            User = user;
        }
    }
}
