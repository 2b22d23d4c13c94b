// Stand-in for the maker's licence check in TN.ComLib. It holds no key and always refuses: every
// sign-in behind PermissionHelper.Compare is refused, as it is without a licence.
namespace TN.ComLib.Security
{
    public class License
    {
        public bool Compare(string host, string key)
        {
            return false;
        }
    }
}
