namespace SNFramework.Net.SNFramework.DomainServices
{
    /// <summary>
    /// Kinds of entry: the upper-case names are the kinds of album, the mixed-case ones what
    /// a member's page lists (Photo: photo albums).
    /// </summary>
    public enum MediaParameterTypes
    {
        NONE,
        PHOTO,
        VIDEO,
        AUDIO,
        Note,
        Photo,
        Video,
        Link
    }
}
