/*
 * Gives DATA_LEVEL records the shared CommonHelper operations, adding no members.
 */
using TN.ComLib;
using TN.ComLib.Data;
using SYS.Model;

namespace SYS.Business
{
    public class DataLevelHelper : CommonHelper<DATA_LEVEL>
    {
    }
}
