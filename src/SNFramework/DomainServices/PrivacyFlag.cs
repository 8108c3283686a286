namespace SNFramework.Net.SNFramework.DomainServices
{
    /// <summary>
    /// Who may see one attribute (1 to 12, as PublicProfile numbers them) of a profile.
    /// </summary>
    public class PrivacyFlag
    {
        public const int Everyone = 0;
        public const int Friends = 1;
        public const int OnlyMe = 2;

        public int ProfileID { get; set; }
        public int AttributeID { get; set; }
        public int Level { get; set; }
    }
}
