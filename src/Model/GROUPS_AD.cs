/*
 * GROUPS_AD row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class GROUPS_AD
    {
        public int ID { get; set; }
    }
}
