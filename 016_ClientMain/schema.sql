-- Tables of database clientmain that the parts' SQL and typed data sets use (PostgreSQL).
-- Loaded by .ci/db; re-runnable. Unquoted names fold to lower case, as the parts' SQL does.
-- Flags are smallint: the given SQL sets them with 1 and 0.
SET client_min_messages = warning;

CREATE TABLE IF NOT EXISTS TSysDir (
    DirId       varchar(50)  NOT NULL PRIMARY KEY,
    DirName     varchar(100) NOT NULL DEFAULT '',
    SubSys      varchar(20)  NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS TSysPrtList (
    DirId       varchar(50)  NOT NULL,
    FmtName     varchar(100) NOT NULL,
    Memo        varchar(250) NOT NULL DEFAULT '',
    ReportType  varchar(50)  NOT NULL DEFAULT '',
    IsDefault   smallint     NOT NULL DEFAULT 0,
    IsInternal  smallint     NOT NULL DEFAULT 0,
    PRIMARY KEY (DirId, FmtName)
);

CREATE TABLE IF NOT EXISTS TSysPrtFormats (
    DirId          varchar(50)  NOT NULL,
    FmtName        varchar(100) NOT NULL,
    PrtFileContent text         NOT NULL DEFAULT '',
    PRIMARY KEY (DirId, FmtName)
);

CREATE TABLE IF NOT EXISTS TSysParm (
    CmpyId      varchar(20)  NOT NULL,
    ParmId      varchar(50)  NOT NULL,
    ParmValue   varchar(500) NOT NULL DEFAULT '',
    PRIMARY KEY (CmpyId, ParmId)
);

CREATE TABLE IF NOT EXISTS TSysBillPrintRecord (
    DirId       varchar(50)  NOT NULL DEFAULT '',
    BillId      varchar(50)  NOT NULL DEFAULT '',
    PrintMode   integer      NOT NULL DEFAULT 0,
    PrintType   integer      NOT NULL DEFAULT 0,
    PrintEmp    varchar(50)  NOT NULL DEFAULT '',
    PrintTime   timestamp    NOT NULL DEFAULT now(),
    ClientName  varchar(100) NOT NULL DEFAULT '',
    ClientIP    varchar(50)  NOT NULL DEFAULT '',
    Memo        varchar(250) NOT NULL DEFAULT ''
);
