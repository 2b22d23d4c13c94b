/*
 * DATA_LEVEL row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class DATA_LEVEL
    {
        public int ID { get; set; }
    }
}
