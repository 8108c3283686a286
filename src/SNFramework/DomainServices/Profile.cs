/*
 * Holds the profile columns that ProfileRepository reads for an account; ProfileID carries the
 * account's id, and StatusMarried reads false when its column is empty.
 */
namespace SNFramework.Net.SNFramework.DomainServices
{
    public class Profile
    {
        public int ProfileID { get; set; }
        public string Avatar { get; set; }
        public bool? StatusMarried { get; set; }
        public string MyPlace { get; set; }
        public string Hobby { get; set; }
        public string IMYH { get; set; }
        public string IMSKYPE { get; set; }
        public string IMMSN { get; set; }
    }
}
