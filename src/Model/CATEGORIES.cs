/*
 * Category row, placed in a per-LANGUAGE tree by PARENT_ID (roots carry 0 in the seed data), LEVEL
 * and SORT_ORDER. Its search condition starts with ints at -1 and a null LANGUAGE, which
 * CommonHelper.Where treats as unset.
 */
namespace SYS.Model
{
    public class CATEGORIES
    {
        public int ID { get; set; }
        public int CAT_ID { get; set; }
        public int PARENT_ID { get; set; }
        public int LEVEL { get; set; }
        public int SORT_ORDER { get; set; }
        public string LANGUAGE { get; set; }
    }

    public class CATEGORIESSEARCHCONDITION
    {
        public int CAT_ID { get; set; } = -1;
        public int PARENT_ID { get; set; } = -1;
        public string LANGUAGE { get; set; }
    }
}
