/*
 * Looks up one RESOURCES row with STATUS 10 by portal, code and language (default "vi") and
 * returns its TITLE, or the defaults argument when no row is found.
 */
using TN.ComLib.File;

namespace SYS.Business
{
    public class ResourcesHelper : TN.ComLib.CommonHelper<SYS.Model.RESOURCES>
    {
        public static string GetResource(int portalId, string code, string defaults = "", string lang="vi")
        {
            var obj = GetOne(
                    new SYS.Model.RESOURCESSEARCHCONDITION()
                    {
                        PORTAL_ID = portalId,
                        CODE = code,
                        STATUS = 10,
                        LANGUAGE = lang
                    });
            if (obj != null)
                return obj.TITLE;

            return defaults;
        }
    }
}
