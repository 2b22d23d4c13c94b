/*
 * Generic MenusGroupHelper<T> inherits CommonHelper<T> for any record type, adding nothing.
 */
using TN.ComLib;
using SYS.Business;
using SYS.Model;


namespace SYS.Business
{
    public class MenusGroupHelper<T> : CommonHelper<T>
    {
    }
}
