namespace SNFramework.Net.SNFramework.Core
{
    /// <summary>
    /// What a login answers; the controllers compare the names.
    /// </summary>
    public enum SysCodeReturn
    {
        Login_Successfull,
        Login_Faild,
        VerifyEmail_isNotYet,
        Connect_Database_Faild
    }
}
