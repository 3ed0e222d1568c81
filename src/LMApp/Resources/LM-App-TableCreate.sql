-- LM-App data file schema (Version 2.1).
-- Column names are the model property names: DataReaderConverter copies columns onto properties by name.
-- Tables filled by an INSERT without a column list keep the column order given here.

-- アプリ状態 (one row, inserted with default values)
CREATE TABLE AppStatus (
    GameStart       INTEGER DEFAULT 0,
    Settings        INTEGER DEFAULT 0
);

-- 基本情報 (one row, inserted with default values)
CREATE TABLE BaseInfo (
    GameName        TEXT    DEFAULT '',
    HoleName        TEXT    DEFAULT '',
    FromDay         DATETIME,
    ToDay           DATETIME,
    GameType        INTEGER DEFAULT 0,
    MemberNum       INTEGER DEFAULT 1,
    BlockNameType   INTEGER DEFAULT 0,
    Ptn2UseFlag     INTEGER DEFAULT 0,
    UseClass        INTEGER DEFAULT 0,
    RankingPtn      INTEGER DEFAULT 0,
    Playoff         INTEGER DEFAULT 0,
    GameMemo        TEXT,
    WinPoint        INTEGER DEFAULT 0,
    TablePrefix     TEXT    DEFAULT 'TNo',
    PlaceName       TEXT
);

-- ブロック設定 (Ptn 1, 2)
CREATE TABLE BlockSetting (
    Ptn             INTEGER PRIMARY KEY,
    BlockNum        INTEGER,
    TeamNum         INTEGER
);

-- ブロック情報 (one row per block slot)
CREATE TABLE BlockInfo (
    BlockID         INTEGER,
    OrderNum        INTEGER,
    TeamID          INTEGER DEFAULT 0,
    Ptn             INTEGER DEFAULT 1,
    PRIMARY KEY (BlockID, OrderNum)
);

-- ブロック名情報
CREATE TABLE BlockNameInfo (
    BlockID         INTEGER PRIMARY KEY,
    BlockNameNumeric INTEGER,
    BlockNameText   TEXT
);

-- 節情報
CREATE TABLE SetsuInfo (
    Ptn             INTEGER,
    Setsu           INTEGER,
    UseFlag         INTEGER DEFAULT 0,
    PRIMARY KEY (Ptn, Setsu)
);

-- データファイルのバージョン
CREATE TABLE Version (
    DbVersion       TEXT
);

-- 所属情報
CREATE TABLE HomeInfo (
    HomeID          INTEGER PRIMARY KEY,
    HomeName        TEXT,
    HomeNameKana    TEXT,
    DispOrder       INTEGER
);

-- チーム情報
CREATE TABLE TeamInfo (
    TeamID          INTEGER PRIMARY KEY,
    TeamName        TEXT,
    TeamNameKana    TEXT,
    Playoff         INTEGER DEFAULT 0
);

-- チームメンバー情報
CREATE TABLE TeamMemberInfo (
    TeamID          INTEGER,
    OrderNum        INTEGER,
    PlayerID        INTEGER DEFAULT 0,
    PRIMARY KEY (TeamID, OrderNum)
);

-- 選手情報
CREATE TABLE PlayerInfo (
    PlayerID        INTEGER PRIMARY KEY,
    HomeName        TEXT,
    HomeNameKana    TEXT,
    FirstNameJ      TEXT,
    LastNameJ       TEXT,
    FirstNameK      TEXT,
    LastNameK       TEXT,
    ClassID         INTEGER DEFAULT 0,
    Memo            TEXT
);

-- 階級情報
CREATE TABLE ClassInfo (
    ClassID         INTEGER PRIMARY KEY,
    ClassName       TEXT,
    Point           INTEGER
);

-- 選手クラス (ID numbered by sqlite_sequence)
CREATE TABLE PlayerLank (
    ID              INTEGER PRIMARY KEY AUTOINCREMENT,
    ClassName       TEXT,
    Point           INTEGER
);

-- 取組情報
CREATE TABLE VsList (
    BlockID         INTEGER,
    GameNo          INTEGER,
    SetsuNo         INTEGER,
    OrderInSetsu    INTEGER,
    OrderInTeam     INTEGER,
    MatchLeft       INTEGER,
    MatchRight      INTEGER,
    LeftTeamID      INTEGER,
    RightTeamID     INTEGER,
    RefreeTeamName  TEXT,
    RefreePlayerName TEXT,
    Status          INTEGER DEFAULT 0,
    StandbyCall     INTEGER DEFAULT 0,
    GameStartDateTime TEXT,
    GameEndDateTime TEXT,
    TableNo         TEXT,
    Memo            TEXT
);

-- 試合結果 (two rows per game)
CREATE TABLE VsResult (
    GameNo          INTEGER,
    TeamID          INTEGER,
    PlayerID        INTEGER,
    Point           INTEGER,
    Result          INTEGER DEFAULT 0
);
