/*
 * CUSTOMERS row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class CUSTOMERS
    {
        public int ID { get; set; }
    }
}
