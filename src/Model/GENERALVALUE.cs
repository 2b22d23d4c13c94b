/*
 * GENERALVALUE row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class GENERALVALUE
    {
        public int ID { get; set; }
    }
}
