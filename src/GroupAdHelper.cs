/*
 * Gives GROUPS_AD records the shared CommonHelper operations, adding no members.
 */
using TN.ComLib;
using TN.ComLib.Data;
using SYS.Model;

namespace SYS.Business
{
    public class GroupAdHelper : CommonHelper<GROUPS_AD>
    {

        

    }
}
