/*
 * Role row, and a condition where ROLE_ID -1 means no filter.
 */
namespace SYS.Model
{
    public class ROLES
    {
        public int ID { get; set; }
        public int ROLE_ID { get; set; }
    }

    public class ROLESSEARCHCONDITION
    {
        public int ROLE_ID { get; set; } = -1;
    }
}
