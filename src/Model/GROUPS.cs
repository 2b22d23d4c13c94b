/*
 * Group row with its GROUP_ID and name, and a search condition whose GROUP_ID of -1 filters
 * nothing.
 */
namespace SYS.Model
{
    public class GROUPS
    {
        public int ID { get; set; }
        public int GROUP_ID { get; set; }
        public string GROUP_NAME { get; set; }
    }

    public class GROUPSSEARCHCONDITION
    {
        public int GROUP_ID { get; set; } = -1;
    }
}
