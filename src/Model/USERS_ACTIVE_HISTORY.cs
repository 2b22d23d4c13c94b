/*
 * USERS_ACTIVE_HISTORY row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class USERS_ACTIVE_HISTORY
    {
        public int ID { get; set; }
    }
}
