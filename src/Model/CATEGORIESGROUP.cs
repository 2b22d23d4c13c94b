/*
 * CATEGORIESGROUP row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class CATEGORIESGROUP
    {
        public int ID { get; set; }
    }
}
