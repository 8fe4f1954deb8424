/*
 * Holds five settable string properties for device token, type, operating system, version and
 * alias.
 */
namespace SelviNia
{
    public class RegisterBody
    {
        public RegisterBody()
        {
        }

        public string deviceToken { get; set; }
        public string deviceType { get; set; }
        public string operatingSystem { get; set; }
        public string osVersion { get; set; }
        public string alias { get; set; }
    }
}
