/*
 * SESSIONS row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class SESSIONS
    {
        public int ID { get; set; }
    }
}
