/*
 * Pairs a USERID with a LOCATION_CODE and has no ID property.
 */
namespace SYS.Model
{
    public class USERSLOCATION
    {
        public string USERID { get; set; }
        public int LOCATION_CODE { get; set; }
    }
}
