/*
 * Result of a Dalverex login: the outcome code, plus the user, which stays null when built with
 * the result-only constructor.
 */
using DalteRen.Dalverex.Entities;

namespace DalteRen.Dalverex.Results
{
    public class DalverexLogin
    {
        public DalverexLoginResult Result { get; private set; }
        public DalverexUser User { get; private set; }

        public DalverexLogin(DalverexLoginResult result)
        {
            Result = result;
        }

        public DalverexLogin(DalverexLoginResult result, DalverexUser user)
            : this(result)
        {
            User = user;
        }
    }
}
