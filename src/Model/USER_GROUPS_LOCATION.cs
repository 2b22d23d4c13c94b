/*
 * USER_GROUPS_LOCATION row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class USER_GROUPS_LOCATION
    {
        public int ID { get; set; }
    }
}
