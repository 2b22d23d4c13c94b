/*
 * Gives CUSTOMER_PERSON_IN_CHARGE_HISTORY records the shared CommonHelper operations, adding
 * nothing.
 */
using TN.ComLib;
using TN.ComLib.Data;
using SYS.Model;

namespace SYS.Business
{
    public class CustomerPersonInChargeHistoryHelper : CommonHelper<CUSTOMER_PERSON_IN_CHARGE_HISTORY>
    {
    }
}
