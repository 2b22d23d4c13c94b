/*
 * Gives SESSIONS records the inherited CommonHelper data operations, adding nothing.
 */
using SYS.Model;
using TN.ComLib.File;

namespace SYS.Business
{
    public class SessionHelper : TN.ComLib.CommonHelper<SESSIONS>
    {
    }
}
