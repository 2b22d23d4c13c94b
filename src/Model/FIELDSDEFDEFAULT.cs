/*
 * FIELDSDEFDEFAULT row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class FIELDSDEFDEFAULT
    {
        public int ID { get; set; }
    }
}
