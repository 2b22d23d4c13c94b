/*
 * Reads one SETTINGS row matched by portal, code, language and STATUS 10, and returns its VALUE as
 * text or as an integer, falling back to the caller's default when no row is found.
 */
using TN.ComLib.File;
using TN.ComLib;

namespace SYS.Business
{
    public class SettingsHelper : TN.ComLib.CommonHelper<SYS.Model.SETTINGS>
    {
        public static string GetSetting(int portalId, string code, string defaults = "", string lang="vi")
        {
            var obj = GetOne(
                    new SYS.Model.SETTINGSSEARCHCONDITION()
                    {
                        PORTAL_ID = portalId,
                        CODE = code,
                        STATUS = 10,
                        LANGUAGE = lang
                    });
            // A found row replaces defaults even when its VALUE is null.
            if (obj != null)
                defaults = obj.VALUE;

            return defaults;
        }

        public static int GetSettingInt(int portalId, string code, int defaults = 0, string lang="vi")
        {
            var obj = GetOne(
                    new SYS.Model.SETTINGSSEARCHCONDITION()
                    {
                        PORTAL_ID = portalId,
                        CODE = code,
                        STATUS = 10,
                        LANGUAGE = lang
                    });
            // The found VALUE is passed to NumberUtil.TryParseInt together with the current
            // default, and whatever it returns becomes the result.
            if (obj != null)
                defaults = NumberUtil.TryParseInt(obj.VALUE, defaults);

            return defaults;
        }
    }
}
