/*
 * Generic PermissionHelper<T> inherits CommonHelper<T> for any record type, adding nothing.
 */
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using SYS.Model;

namespace SYS.Business
{
    public class PermissionHelper<T> : CommonHelper<T>
    {
    }
}
