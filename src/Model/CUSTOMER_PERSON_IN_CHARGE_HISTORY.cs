/*
 * CUSTOMER_PERSON_IN_CHARGE_HISTORY row: a class with nothing but an integer ID.
 */
namespace SYS.Model
{
    public class CUSTOMER_PERSON_IN_CHARGE_HISTORY
    {
        public int ID { get; set; }
    }
}
