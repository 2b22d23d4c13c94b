/*
 * PROVINCES row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class PROVINCES
    {
        public int ID { get; set; }
    }
}
