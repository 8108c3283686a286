namespace WELRINIX.Properties
{
    /// <summary>
    /// The site's settings, with the defaults it runs with.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=|DataDirectory|WELRINIX.db")]
        public string DBSNLConnectionString
        {
            get { return ((string)(this["DBSNLConnectionString"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("WELRINIX")]
        public string SiteName
        {
            get { return ((string)(this["SiteName"])); }
        }

        // Host (and port) of the links that mails carry.
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1:8080")]
        public string DomainName
        {
            get { return ((string)(this["DomainName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("welrinix-verification")]
        public string KeyEncrypt
        {
            get { return ((string)(this["KeyEncrypt"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableLucene
        {
            get { return ((bool)(this["EnableLucene"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("photo_")]
        public string TempalteFilenamePhoto
        {
            get { return ((string)(this["TempalteFilenamePhoto"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("~/Uploads/Photo")]
        public string FolderUploadPhoto
        {
            get { return ((string)(this["FolderUploadPhoto"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("video_")]
        public string TempalteFilenameVideo
        {
            get { return ((string)(this["TempalteFilenameVideo"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("~/Uploads/Video")]
        public string FolderUploadVideo
        {
            get { return ((string)(this["FolderUploadVideo"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("audio_")]
        public string TempalteFilenameAudio
        {
            get { return ((string)(this["TempalteFilenameAudio"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("~/Uploads/Audio")]
        public string FolderUploadAudio
        {
            get { return ((string)(this["FolderUploadAudio"])); }
        }

        // The MAC address that the Wi-Fi adapter stand-in answers for the current access point.
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:16:B6:2A:7C:01")]
        public string CurrentAccessPointMAC
        {
            get { return ((string)(this["CurrentAccessPointMAC"])); }
        }
    }
}
