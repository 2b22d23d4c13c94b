/*
 * Row keeping a VALUE under a NAME and TYPE, with its UPDATE_DATE as text. Also holds the
 * condition that finds such a row and the method enum that LastvalueHelper.GetOne takes.
 */
namespace SYS.Model
{
    public class LASTVALUE
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public string TYPE { get; set; }
        public string VALUE { get; set; }
        public string UPDATE_DATE { get; set; }
    }

    public class LASTVALUESEARCHCONDITION
    {
        public string NAME { get; set; }
        public string TYPE { get; set; }
    }

    public enum LASTVALUE_METHOD
    {
        Add,
        AddWithYYMM,
        AddWithYM
    }
}
