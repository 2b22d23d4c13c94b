/*
 * Stored file record: name, size as decimal and creation date as text.
 */
namespace SYS.Model
{
    public class STORAGE
    {
        public int ID { get; set; }
        public string CREATE_DATE { get; set; }
        public string FILE_NAME { get; set; }
        public decimal FILE_SIZE { get; set; }
    }
}
