/*
 * Link of a role to a group, with a condition on either id where -1 means unset.
 */
namespace SYS.Model
{
    public class ROLESGROUP
    {
        public int ID { get; set; }
        public int GROUP_ID { get; set; }
        public int ROLE_ID { get; set; }
    }

    public class ROLESGROUPSEARCHCONDITION
    {
        public int GROUP_ID { get; set; } = -1;
        public int ROLE_ID { get; set; } = -1;
    }
}
