using TN.ComLib.File;

namespace SYS.Business
{
    public class UserHelper:TN.ComLib.CommonHelper<SYS.Model.USERS>
    {
    }
}
