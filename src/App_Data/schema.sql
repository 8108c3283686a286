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
