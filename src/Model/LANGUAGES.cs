/*
 * Language row, and a condition where a null LANGUAGE lists every row.
 */
namespace SYS.Model
{
    public class LANGUAGES
    {
        public int ID { get; set; }
        public string LANGUAGE { get; set; }
    }

    public class LANGUAGESEARCHCONDITION
    {
        public string LANGUAGE { get; set; }
    }
}
