/*
 * FIELDSTABLE row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class FIELDSTABLE
    {
        public int ID { get; set; }
    }
}
