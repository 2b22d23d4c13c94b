/*
 * Link of a menu to a group, with a condition on either id where -1 means unset.
 */
namespace SYS.Model
{
    public class MENUSGROUP
    {
        public int ID { get; set; }
        public int GROUP_ID { get; set; }
        public int MENU_ID { get; set; }
    }

    public class MENUSGROUPSEARCHCONDITION
    {
        public int GROUP_ID { get; set; } = -1;
        public int MENU_ID { get; set; } = -1;
    }
}
