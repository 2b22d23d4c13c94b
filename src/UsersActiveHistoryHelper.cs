/*
 * Exposes CommonHelper operations for USERS_ACTIVE_HISTORY records without adding any members.
 */
using SYS.Model;
using TN.ComLib;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace SYS.Business
{
    public class UsersActiveHistoryHelper: CommonHelper<USERS_ACTIVE_HISTORY>
    {
    }

}
