-- LM-App data file upgrade to Version 2.1, run on a file whose Version is older.
-- Tables the file lacks are made as LM-App-TableCreate.sql makes them; tables it has are kept.
-- The Version row is rewritten last, so the upgrade runs once.

-- 基本情報: the place name column came with Version 2.1
ALTER TABLE BaseInfo ADD COLUMN PlaceName TEXT;

-- アプリ状態 (one row, inserted with default values)
CREATE TABLE IF NOT EXISTS AppStatus (
    GameStart       INTEGER DEFAULT 0,
    Settings        INTEGER DEFAULT 0
);

-- 基本情報 (one row, inserted with default values)
CREATE TABLE IF NOT EXISTS BaseInfo (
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
CREATE TABLE IF NOT EXISTS BlockSetting (
    Ptn             INTEGER PRIMARY KEY,
    BlockNum        INTEGER,
    TeamNum         INTEGER
);

-- ブロック情報 (one row per block slot)
CREATE TABLE IF NOT EXISTS BlockInfo (
    BlockID         INTEGER,
    OrderNum        INTEGER,
    TeamID          INTEGER DEFAULT 0,
    Ptn             INTEGER DEFAULT 1,
    PRIMARY KEY (BlockID, OrderNum)
);

-- ブロック名情報
CREATE TABLE IF NOT EXISTS BlockNameInfo (
    BlockID         INTEGER PRIMARY KEY,
    BlockNameNumeric INTEGER,
    BlockNameText   TEXT
);

-- 節情報
CREATE TABLE IF NOT EXISTS SetsuInfo (
    Ptn             INTEGER,
    Setsu           INTEGER,
    UseFlag         INTEGER DEFAULT 0,
    PRIMARY KEY (Ptn, Setsu)
);

-- データファイルのバージョン
CREATE TABLE IF NOT EXISTS Version (
    DbVersion       TEXT
);

-- 所属情報
CREATE TABLE IF NOT EXISTS HomeInfo (
    HomeID          INTEGER PRIMARY KEY,
    HomeName        TEXT,
    HomeNameKana    TEXT,
    DispOrder       INTEGER
);

-- チーム情報
CREATE TABLE IF NOT EXISTS TeamInfo (
    TeamID          INTEGER PRIMARY KEY,
    TeamName        TEXT,
    TeamNameKana    TEXT,
    Playoff         INTEGER DEFAULT 0
);

-- チームメンバー情報
CREATE TABLE IF NOT EXISTS TeamMemberInfo (
    TeamID          INTEGER,
    OrderNum        INTEGER,
    PlayerID        INTEGER DEFAULT 0,
    PRIMARY KEY (TeamID, OrderNum)
);

-- 選手情報
CREATE TABLE IF NOT EXISTS PlayerInfo (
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
CREATE TABLE IF NOT EXISTS ClassInfo (
    ClassID         INTEGER PRIMARY KEY,
    ClassName       TEXT,
    Point           INTEGER
);

-- 選手クラス (ID numbered by sqlite_sequence)
CREATE TABLE IF NOT EXISTS PlayerLank (
    ID              INTEGER PRIMARY KEY AUTOINCREMENT,
    ClassName       TEXT,
    Point           INTEGER
);

-- 取組情報
CREATE TABLE IF NOT EXISTS VsList (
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
CREATE TABLE IF NOT EXISTS VsResult (
    GameNo          INTEGER,
    TeamID          INTEGER,
    PlayerID        INTEGER,
    Point           INTEGER,
    Result          INTEGER DEFAULT 0
);

-- バージョン更新
DELETE FROM Version;
INSERT INTO Version (DbVersion) VALUES ('2.1');
