namespace SNFramework.Net.SNFramework.Core
{
    /// <summary>
    /// Site-wide values, set from the settings when the application starts.
    /// </summary>
    public static class Configuration
    {
        public static string SITENAME = "";
        public static string DOMAIN_NAME = "";
        public static string KEYENCRYPT = "";
    }
}
