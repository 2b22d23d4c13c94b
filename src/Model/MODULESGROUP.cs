/*
 * MODULESGROUP row: links a module to a group by their ids.
 */
namespace SYS.Model
{
    public class MODULESGROUP
    {
        public int ID { get; set; }
        public int GROUP_ID { get; set; }
        public int MODULE_ID { get; set; }
    }
}
