/*
 * AREAS row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class AREAS
    {
        public int ID { get; set; }
    }
}
