/*
 * CUSTOMERSLEAD row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class CUSTOMERSLEAD
    {
        public int ID { get; set; }
    }
}
