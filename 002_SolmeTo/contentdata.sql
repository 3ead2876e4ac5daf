-- The content database of the movie library (contentdata.db in the MovieInfoCache folder):
-- a row a disc, by its GUID. The add-in reads it; the loader writes it.
CREATE TABLE IF NOT EXISTS contentdata (
    mduuid TEXT PRIMARY KEY NOT NULL,
    title TEXT,
    sortorder TEXT,
    director TEXT,
    genre TEXT,
    studio TEXT,
    year TEXT,
    leadperformer TEXT,
    mpaarating TEXT,
    duration REAL,
    mdblink TEXT,
    mdbid INTEGER,
    virtualpath TEXT,
    zzzpath TEXT,
    format TEXT,
    localbackupstatus INTEGER,
    zzzlocalbackupstatus INTEGER,
    errorkey INTEGER
);
