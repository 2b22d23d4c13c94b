using TN.ComLib.File;

namespace SYS.Business
{
    public partial class UserHelper:TN.ComLib.CommonHelper<SYS.Model.USERS>
    {
    }
}
