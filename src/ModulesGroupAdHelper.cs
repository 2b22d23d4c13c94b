/*
 * Gives MODULESGROUP_AD records the shared CommonHelper operations, adding no members.
 */
using TN.ComLib;
using TN.ComLib.Data;
using SYS.Model;

namespace SYS.Business
{
    public class ModulesGroupAdHelper : CommonHelper<MODULESGROUP_AD>
    {
    }
}
