/*
 * User-group pairs per portal. In the condition, GROUP_ID_IN "1, 2" becomes [GROUP_ID] IN (@p0,
 * @p1) with trimmed items.
 */
namespace SYS.Model
{
    public class USER_GROUPS_FULL
    {
        public string USER_ID { get; set; }
        public int GROUP_ID { get; set; }
        public int PORTAL_ID { get; set; }
    }

    public class USER_GROUPS_FULL_SEARCHCONDITION
    {
        public string USER_ID { get; set; }
        public string GROUP_ID_IN { get; set; }
        public int PORTAL_ID { get; set; } = -1;
    }
}
