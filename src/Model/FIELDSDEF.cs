/*
 * FIELDSDEF row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class FIELDSDEF
    {
        public int ID { get; set; }
    }
}
