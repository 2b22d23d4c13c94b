/*
 * Setting VALUE per portal, code and language, with a status. Its condition leaves a column
 * unfiltered when the int is -1 or the string is null.
 */
namespace SYS.Model
{
    public class SETTINGS
    {
        public int ID { get; set; }
        public int PORTAL_ID { get; set; }
        public int STATUS { get; set; }
        public string CODE { get; set; }
        public string LANGUAGE { get; set; }
        public string VALUE { get; set; }
    }

    public class SETTINGSSEARCHCONDITION
    {
        public int PORTAL_ID { get; set; } = -1;
        public int STATUS { get; set; } = -1;
        public string CODE { get; set; }
        public string LANGUAGE { get; set; }
    }
}
