-- The database behind mp3SortMoveAndDiff: run this script in database musicfiles.
-- path is unique, so a file that is scanned again is refused and counted as a duplicate.
CREATE TABLE files (
	id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	path varchar(300) NOT NULL UNIQUE,
	artist varchar(300) NULL,
	album varchar(300) NULL,
	song varchar(300) NULL,
	year varchar(6) NULL,
	orgartist varchar(300) NULL,
	orgalbum varchar(300) NULL,
	orgsong varchar(300) NULL,
	orgyear varchar(6) NULL
)
GO
