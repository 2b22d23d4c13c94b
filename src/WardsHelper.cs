/*
 * Exposes CommonHelper operations for WARDS records without adding any members.
 */
using TN.ComLib;
using SYS.Model;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace SYS.Business
{
    public class WardsHelper:CommonHelper<WARDS>
    {
    }

}
