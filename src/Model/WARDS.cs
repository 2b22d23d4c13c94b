/*
 * WARDS row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class WARDS
    {
        public int ID { get; set; }
    }
}
