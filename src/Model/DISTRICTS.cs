/*
 * DISTRICTS row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class DISTRICTS
    {
        public int ID { get; set; }
    }
}
