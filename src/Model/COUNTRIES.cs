/*
 * COUNTRIES row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class COUNTRIES
    {
        public int ID { get; set; }
    }
}
