/*
 * User row with login, password, names, branch, role, status and portal, plus its search
 * condition.
 */
namespace SYS.Model
{
    public class USERS
    {
        public int ID { get; set; }
        public string USER_ID { get; set; }
        public string USERCODE { get; set; }
        public string PASSWORD { get; set; }
        public string FULL_NAME { get; set; }
        public string LAST_NAME { get; set; }
        public string BRANCH_ID { get; set; }
        public string BRANCH_MAIN_ID { get; set; }
        public int ROLE_ID { get; set; }
        public int STATUS { get; set; }
        public int PORTAL_ID { get; set; }
    }

    public class USERSEARCHCONDITION
    {
        public string USER_ID { get; set; }
        public string PASSWORD { get; set; }
        public string SEARCH_TYPE { get; set; }
        public int STATUS { get; set; } = -1;
        public int PORTAL_ID { get; set; } = -1;
    }
}
