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

CREATE TABLE UserLocations (
    LocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    CoordX FLOAT NOT NULL,
    CoordY FLOAT NOT NULL,
    CoordZ FLOAT NOT NULL,
    NameLocation NVARCHAR(200) NOT NULL
);

CREATE TABLE MACAccessPointLocations (
    LocationID INTEGER PRIMARY KEY AUTOINCREMENT,
    CoordX FLOAT NOT NULL,
    CoordY FLOAT NOT NULL,
    CoordZ FLOAT NOT NULL,
    NameLocation NVARCHAR(200) NOT NULL
);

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
