-- WELRINIX database. The start command creates App_Data/WELRINIX.db from this file when it
-- is absent; the tests build a fresh one from it.

-- Locations. An entry's place is a row of one of the first three tables, which
-- ServiceLocationTypeID numbers 1, 2 and 3 (the view AllLocations).
CREATE TABLE SystemLocations (
    LocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    CoordX FLOAT NOT NULL,
    CoordY FLOAT NOT NULL,
    CoordZ FLOAT NOT NULL,
    NameLocation NVARCHAR(200) NOT NULL
);

-- The places that members saved for their entries.
CREATE TABLE UserLocations (
    LocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    AccountID INT NOT NULL,
    CoordX FLOAT NOT NULL,
    CoordY FLOAT NOT NULL,
    CoordZ FLOAT NOT NULL,
    NameLocation NVARCHAR(200),
    Description NVARCHAR(500),
    TypeLocationID INT,
    CreateDate DATETIME,
    Hidden BIT NOT NULL DEFAULT 0
);

CREATE TABLE MACAccessPointLocations (
    LocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    MACAddress NVARCHAR(17) NOT NULL UNIQUE,
    CoordX FLOAT NOT NULL,
    CoordY FLOAT NOT NULL,
    CoordZ FLOAT NOT NULL,
    NameLocation NVARCHAR(200) NOT NULL
);

CREATE VIEW AllLocations AS
    SELECT 1 AS ServiceLocationTypeID, LocationID, CoordX, CoordY, CoordZ FROM SystemLocations
    UNION ALL SELECT 2, LocationID, CoordX, CoordY, CoordZ FROM UserLocations
    UNION ALL SELECT 3, LocationID, CoordX, CoordY, CoordZ FROM MACAccessPointLocations;

CREATE TABLE TypeLocations (
    TypeLocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    NameTypeLocation NVARCHAR(100) NOT NULL
);

INSERT INTO TypeLocations (NameTypeLocation) VALUES
    ('Home'), ('Work'), ('School'), ('Restaurant'), ('Cafe'), ('Shop'), ('Park'), ('Hotel'), ('Other');

-- Accounts. The user name is the e-mail address the account registered with; Password is
-- Cryptography.MD5 of the password.
CREATE TABLE Accounts (
    AccountID INTEGER PRIMARY KEY AUTOINCREMENT,
    Username NVARCHAR(100) NOT NULL UNIQUE,
    Password NVARCHAR(32) NOT NULL,
    Email NVARCHAR(100) NOT NULL,
    FirstName NVARCHAR(50),
    LastName NVARCHAR(50),
    BirthDate DATETIME,
    EmailVerified BIT NOT NULL DEFAULT 0,
    Role NVARCHAR(20) NOT NULL DEFAULT 'Member'
);

-- Friendship is a pair of accounts, stored once; FriendPairs has it both ways.
CREATE TABLE Friends (
    AccountID INT NOT NULL,
    FriendAccountID INT NOT NULL,
    PRIMARY KEY (AccountID, FriendAccountID)
);

CREATE VIEW FriendPairs AS
    SELECT AccountID, FriendAccountID FROM Friends
    UNION SELECT FriendAccountID, AccountID FROM Friends;

-- Notes, albums, videos and links: one table, one id space. EntryType is the name of a
-- MediaParameterTypes: Note, PHOTO, VIDEO or AUDIO (albums), Video, Link. The place is
-- LocationID in the table that ServiceLocationTypeID names (see AllLocations).
CREATE TABLE Entries (
    EntryID INTEGER PRIMARY KEY AUTOINCREMENT,
    AccountID INT NOT NULL,
    EntryType NVARCHAR(10) NOT NULL,
    Title NVARCHAR(200),
    Content NTEXT,
    Url NVARCHAR(500),
    CreateDate DATETIME NOT NULL,
    Views INT NOT NULL DEFAULT 0,
    LocationID INT,
    ServiceLocationTypeID INT
);

-- The files uploaded for an album.
CREATE TABLE MediaFiles (
    MediaFileID INTEGER PRIMARY KEY AUTOINCREMENT,
    EntryID INT NOT NULL,
    FileName NVARCHAR(200) NOT NULL
);

-- Every number that getFileNameGenerate gave; AUTOINCREMENT never gives one again.
CREATE TABLE GeneratedFileNames (
    FileNameID INTEGER PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE Comments (
    CommentID INTEGER PRIMARY KEY AUTOINCREMENT,
    EntryID INT NOT NULL,
    AccountID INT NOT NULL,
    FullName NVARCHAR(101),
    Body NVARCHAR(240) NOT NULL,
    CreateDate DATETIME NOT NULL
);

-- One like per account and entry.
CREATE TABLE Likes (
    EntryID INT NOT NULL,
    AccountID INT NOT NULL,
    PRIMARY KEY (EntryID, AccountID)
);

-- AlertType: Like or Comment.
CREATE TABLE Notifications (
    NotificationID INTEGER PRIMARY KEY AUTOINCREMENT,
    AccountID INT NOT NULL,
    AlertType NVARCHAR(20) NOT NULL,
    Message NVARCHAR(500) NOT NULL,
    CreateDate DATETIME NOT NULL,
    IsRead BIT NOT NULL DEFAULT 0
);

-- A member's profile: ProfileID is the account's id. An account without a row has an empty
-- profile.
CREATE TABLE Profiles (
    ProfileID INTEGER PRIMARY KEY,
    Avatar NVARCHAR(200),
    StatusMarried BIT NOT NULL DEFAULT 0,
    MyPlace NVARCHAR(200),
    Hobby NVARCHAR(200),
    IMYH NVARCHAR(100),
    IMSKYPE NVARCHAR(100),
    IMMSN NVARCHAR(100),
    CurrentJob NVARCHAR(200),
    Diploma NVARCHAR(200)
);

-- Who may see profile attribute AttributeID (1 to 12, as PublicProfile numbers them):
-- Level 0 everyone, 1 friends, 2 only the owner. An attribute without a flag shows to everyone.
CREATE TABLE PrivacyFlags (
    ProfileID INT NOT NULL,
    AttributeID INT NOT NULL,
    Level INT NOT NULL,
    PRIMARY KEY (ProfileID, AttributeID)
);
