using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace SNFramework.Net.SNFramework.DomainServices.ExtendObject
{
    /// <summary>
    /// A note as its page shows it.
    /// </summary>
    public class ExtNoteModel : NoteInputModel
    {
        public string Author { get; set; }
        public int AuthorID { get; set; }
        public int Votes { get; set; }
    }

    /// <summary>
    /// Where RouterSaveOptionalLocation put an entry's place: the location's id and its table
    /// (1 SystemLocations, 2 UserLocations, 3 MACAccessPointLocations).
    /// </summary>
    public class RouterServiceLocationObject
    {
        public int LocationID { get; set; }
        public int ServiceLocationTypeID { get; set; }
    }

    /// <summary>
    /// The attributes of a profile that its viewer may see; the others stay null.
    /// </summary>
    public class AttributeItemOfProfile
    {
        public bool isFriend { get; set; }
        public string Avatar { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Birthday { get; set; }
        public string Email { get; set; }
        public string StatusMarried { get; set; }
        public string MyPlace { get; set; }
        public string CurrentJob { get; set; }
        public string Diploma { get; set; }
        public string Hobby { get; set; }
        public string IMYH { get; set; }
        public string IMSKYPE { get; set; }
        public string IMMNS { get; set; }
    }
}
