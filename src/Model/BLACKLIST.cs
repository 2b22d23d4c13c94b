/*
 * BLACKLIST row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class BLACKLIST
    {
        public int ID { get; set; }
    }
}
