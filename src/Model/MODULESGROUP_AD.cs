/*
 * MODULESGROUP_AD row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class MODULESGROUP_AD
    {
        public int ID { get; set; }
    }
}
