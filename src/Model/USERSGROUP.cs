/*
 * Membership of a user in a group, with the group name, role and portal, plus its search
 * condition.
 */
namespace SYS.Model
{
    public class USERSGROUP
    {
        public int ID { get; set; }
        public string USER_ID { get; set; }
        public int GROUP_ID { get; set; }
        public string GROUP_NAME { get; set; }
        public int ROLE_ID { get; set; }
        public int PORTAL_ID { get; set; }
    }

    public class USERSGROUPSEARCHCONDITION
    {
        public string USER_ID { get; set; }
        /// <summary>
        /// CommonHelper.Where turns this into [GROUP_ID] &gt; value.
        /// </summary>
        public string GROUP_ID_MORE { get; set; }
        public int PORTAL_ID { get; set; } = -1;
    }
}
