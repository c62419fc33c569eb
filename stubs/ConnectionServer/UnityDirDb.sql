-- Stand-in for the Connection server's directory database (UnityDirDb): only the tables and the
-- procedure that the Python Scripting Host and its scripts use. Safe to load more than once.

-- One row: the server's version, five numbers major.minor.rev.build-es.
CREATE TABLE IF NOT EXISTS vw_version (versionstring varchar(40) NOT NULL);
INSERT INTO vw_version (versionstring) SELECT '12.5.1.21900-3' WHERE NOT EXISTS (SELECT 1 FROM vw_version);

-- A small directory of users.
CREATE TABLE IF NOT EXISTS vw_user (
    objectid serial PRIMARY KEY,
    alias varchar(64) NOT NULL UNIQUE,
    firstname varchar(64),
    lastname varchar(64),
    dtmfaccessid varchar(40),
    isvmenabled boolean NOT NULL DEFAULT true,
    creationtime timestamp NOT NULL DEFAULT now()
);
INSERT INTO vw_user (alias, firstname, lastname, dtmfaccessid) VALUES
    ('operator', 'Operator', 'Mailbox', '0'),
    ('jsmith', 'John', 'Smith', '1001'),
    ('mjones', 'Mary', 'Jones', '1002')
ON CONFLICT (alias) DO NOTHING;

-- Adds a user and returns its objectid through the INOUT parameter.
CREATE OR REPLACE PROCEDURE csp_useradd(
    palias varchar, pfirstname varchar, plastname varchar, pdtmfaccessid varchar DEFAULT NULL,
    pisvmenabled boolean DEFAULT true, INOUT pobjectid integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO vw_user (alias, firstname, lastname, dtmfaccessid, isvmenabled)
        VALUES (palias, pfirstname, plastname, pdtmfaccessid, pisvmenabled)
        RETURNING objectid INTO pobjectid;
END $$;

-- Voice files stored on the server under their stream file name.
CREATE TABLE IF NOT EXISTS tbl_voicefile (
    streamfilename varchar(64) PRIMARY KEY,
    filedata bytea NOT NULL,
    creationtime timestamp NOT NULL DEFAULT now()
);
