/*
 * CUSTOMERSSPECIAL row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class CUSTOMERSSPECIAL
    {
        public int ID { get; set; }
    }
}
