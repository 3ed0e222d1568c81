/*
 * Reads, writes and deletes player rows in the PlayerInfo table, imports and exports them as CSV
 * files, and works out how many players a tournament needs. Unity fills the [Dependency]
 * properties and then calls Initialize, which copies them into the base-class fields that every
 * query helper here relies on. CSV import first loads every stored player, then reads records one
 * at a time: it skips a record that matches an existing player and saves any other with the next
 * free PlayerID. Export writes every stored row as Shift JIS through a CsvHelper class map.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using FileEncodingCheck;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Csv;
using LMAppModels.Models.Database;
using LMAppModels.Properties;
using log4net;
using Unity;
using Unity;

namespace LMAppModels.Methods
{
    /// <summary>
    /// Player table access. The UnityContainer is used both to resolve empty IPlayerInfo objects
    /// and to convert reader rows into them.
    /// </summary>
    public class PlayerInfoMethod : MethodBase, IPlayerInfoMethod
    {
        /// <summary>
        /// UnityContainer
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Log
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// DbConnectionクラス
        /// </summary>
        [Dependency]
        public IDbConnection DbConnection { get; set; }

        /// <summary>
        /// ClassInfoMethodクラス
        /// </summary>
        [Dependency]
        public IClassInfoMethod ClassInfoMethod { get; set; }

        /// <summary>
        /// BaseInfoクラス
        /// </summary>
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }

        /// <summary>
        /// BlockSettingMethodクラス
        /// </summary>
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }

        /// <summary> 
        /// 初期化.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Unity runs an [InjectionMethod] after it has set the [Dependency] properties, so the
            // injected values are ready here. Every method below reads container and tableName,
            // and this is the only place they are set.
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;
            // tableName is concatenated directly into each SQL string below, so it must match the
            // real table name.
            tableName = "PlayerInfo";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PlayerInfoMethod()
        {
        }

        #region 取得
        /// <summary>
        /// PlayerInfoのリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<IPlayerInfo> GetPlayerInfos()
        {
            return GetPlayerInfos<IPlayerInfo>();
        }

        /// <summary>
        /// PlayerInfoのリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<T> GetPlayerInfos<T>()
        {
            // Each row from SelectAll is turned into a T through DataReaderConverter using the
            // container. The using block disposes the reader even if a conversion throws.
            var playerInfos = new List<T>();
            using (var reader = SelectAll())
            {
                while (reader.Read())
                {
                    playerInfos.Add(reader.DataReaderConverter<T>(container));
                }
                return playerInfos;
            }
        }

        /// <summary>
        /// PlayerInfoを取得する
        /// </summary>
        /// <returns></returns>
        public IPlayerInfo GetPlayerInfo(int playerID)
        {
            // If no row matches, the method returns the empty instance resolved below, not null.
            // If several rows match, the last one read wins.
            var sql = @"select * from " + tableName + @"
                         where 1 = 1
                           and PlayerID = @PlayerID
            ";

            var para = new[]
            {
                new SQLiteParameter("@PlayerID"     , playerID)
            };

            // Default result when no row matches, so callers never get null from this method.
            IPlayerInfo playerInfo = container.Resolve<IPlayerInfo>();

            using (var reader = SelectData(sql, para))
            {
                while (reader.Read())
                {
                    playerInfo = reader.DataReaderConverter<IPlayerInfo>(container);
                }
                return playerInfo;
            }
        }

        /// <summary>
        /// 指定チームIDで所属するPlayerInfoのリストを取得する
        /// </summary>
        /// <param name="homeID"></param>
        /// <returns></returns>
        public List<IPlayerInfo> GetPlayerInfos(int homeID)
        {
            // Sorting by PlayerID gives callers a stable order for one team.
            var sql = @"select * from " + tableName + @"
                        where 1 = 1
                          and HomeID = @HomeID
                        order by PlayerID";

            var para = new[]
            {
                new SQLiteParameter("@HomeID"     , homeID)
            };

            var rstList = new List<IPlayerInfo>();

            using (var reader = SelectData(sql, para))
            {
                while (reader.Read())
                {
                    rstList.Add(reader.DataReaderConverter<IPlayerInfo>(container));
                }
                return rstList;
            }
        }
        #endregion

        #region 保存

        /// <summary>
        /// PlayerInfoの情報を保存する（1レコード登録）
        /// </summary>
        /// <returns></returns>
        public void SaveValue(IPlayerInfo playerInfo)
        {
            // A null player is ignored without error.
            if (playerInfo == null)
            {
                return;
            }

            // "insert or replace" makes one statement serve for both add and update: in SQLite, a
            // conflict on a unique or primary key replaces the old row.
            var sql = @"insert or replace into " + tableName + @"
                            (
                                PlayerID ,
                                HomeName ,
                                HomeNameKana ,
                                FirstNameJ ,
                                LastNameJ ,
                                FirstNameK ,
                                LastNameK ,
                                ClassID ,
                                Memo
                            ) values (
                                @PlayerID ,
                                @HomeName ,
                                @HomeNameKana ,
                                @FirstNameJ ,
                                @LastNameJ ,
                                @FirstNameK ,
                                @LastNameK ,
                                @ClassID ,
                                @Memo
                            )";

            // Parameters are bound by name, so their order here does not need to match the column
            // list.
            var para = new[]
            {
                new SQLiteParameter("@PlayerID"       , playerInfo.PlayerID       ),
                new SQLiteParameter("@FirstNameJ"     , playerInfo.FirstNameJ     ),
                new SQLiteParameter("@LastNameJ"      , playerInfo.LastNameJ      ),
                new SQLiteParameter("@FirstNameK"     , playerInfo.FirstNameK     ),
                new SQLiteParameter("@LastNameK"      , playerInfo.LastNameK      ),
                new SQLiteParameter("@ClassID"        , playerInfo.ClassID        ),
                new SQLiteParameter("@HomeName"       , playerInfo.HomeName       ),
                new SQLiteParameter("@HomeNameKana"   , playerInfo.HomeNameKana   ),
                new SQLiteParameter("@Memo"           , playerInfo.Memo           )
            };

            ExecQuery(sql, para);
        }
        #endregion


        #region 削除
        /// <summary>
        /// PlayerInfoの情報を削除する（1レコード削除）
        /// </summary>
        /// <returns></returns>
        public void DeleteValue(IPlayerInfo playerInfo)
        {
            // A null player deletes nothing.
            if (playerInfo == null)
            {
                return;
            }

            var sql = @"delete from " + tableName + @"
                        where 1 = 1
                          and PlayerID = @PlayerID";

            var para = new[]
            {
                new SQLiteParameter("@PlayerID" , playerInfo.PlayerID)
            };

            ExecQuery(sql, para);
        }

        /// <summary>
        /// テーブルデータ件数を取得
        /// </summary>
        public int PlayerCount()
        {
            // count(*) always returns exactly one row, so the loop body runs once.
            var sql = @"select count(*) as cnt from " + tableName;
            int cnt = 0;
            using (var reader = SelectData(sql))
            {
                while (reader.Read())
                {
                    // If the value can't be parsed, the count falls back to 0 instead of throwing.
                    if (!int.TryParse(reader["cnt"].ToString(), out cnt))
                    {
                        cnt = 0;
                    }
                }
                return cnt;
            }
        }

        /// <summary>
        /// PlayerInfoテーブルを初期化
        /// </summary>
        public void Init()
        {
            // Clears all player rows and inserts nothing.
            TruncateTable();
        }
        #endregion

        /// <summary>
        /// 選手情報CSV出力処理
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool CsvOutput(string filePath)
        {
            try
            {
                // A null path returns false without logging and without touching any file.
                if (filePath == null)
                {
                    return false;
                }

                // All rows are loaded before the file is opened, so a failed read leaves an
                // existing file untouched.
                var playerInfos = GetPlayerInfos();

                // エンコードをシフトJIS(Windows-31J)に設定
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

                // GetEncoding("shift-jis") works only after the code-page provider is registered
                // on the line above. The false argument overwrites any existing file instead of
                // appending.
                using (var writer = new StreamWriter(filePath, false, Encoding.GetEncoding("shift-jis")))
                using (var csv = new CsvWriter(writer, System.Globalization.CultureInfo.CurrentCulture, false))
                {
                    // The class map decides which columns are written and in what order.
                    csv.Context.RegisterClassMap<PlayerDataWriteMapper>();
                    csv.WriteRecords(playerInfos);
                }

                return true;
            } catch (Exception exp)
                when (exp is IOException || exp is System.Security.SecurityException)
            {
                // Only IO and security failures are logged and turned into false. Any other
                // exception reaches the caller.
                log.Error(exp);
                return false;
            }
        }

        /// <summary>
        /// 選手情報CSV読み込み処理
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool CsvInput(string filePath, ref string errMsg)
        {
            try
            {
                // errMsg is cleared first, so a successful import leaves it empty.
                errMsg = "";

                if (filePath == null)
                {
                    return false;
                }

                // 文字コードチェック
                string encName = EncodingCheck.GetFileEncString(filePath);
                // The detected encoding is logged to help diagnose files that decode wrongly.
                log.Info("CSV File : " + filePath + "  Encoding : " + encName);

                // An empty or missing encoding name stops the import with a resource message and
                // nothing saved.
                if (encName.IsNullOrEmpty())
                {
                    errMsg = Resources.GetFileEncStringError;
                    return false;
                }

                // The wait cursor is reset in the finally block on every path after this one.
                Consts.CursorsWait(true);

                // 選手情報を取得
                List<IPlayerInfo> oldPlayers = GetPlayerInfos();

                // コードページのエンコードを使用可能にする
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

                // The detected encoding name is passed to GetEncoding. A name it doesn't know
                // raises ArgumentException, which is mapped to FileReadError below.
                using (var reader = new StreamReader(filePath, Encoding.GetEncoding(encName)))
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.CurrentCulture, false))
                {
                    // The read map binds headers to PlayerDataReadCsv. If the headers don't match,
                    // HeaderValidationException is thrown.
                    csv.Context.RegisterClassMap<PlayerDataReadMapper>();

                    // GetRecords is lazy, so parsing and header checks happen as the foreach
                    // advances. Rows saved before a bad record stay saved.
                    var records = csv.GetRecords<PlayerDataReadCsv>();

                    int lineNum = 0;
                    foreach (var line in records)
                    {
                        // lineNum counts data records for the log, not physical file lines.
                        lineNum = lineNum + 1;

                        // 同一存在チェック
                        var isExist = oldPlayers.Any(x =>
                        {
                            // A match needs all five fields to be equal with ordinal string
                            // equality. HomeNameKana is not compared, so a record that differs
                            // only in kana is still treated as a duplicate.
                            return (x.FirstNameJ == line.FirstNameJ) 
                                && (x.LastNameJ == line.LastNameJ) 
                                && (x.FirstNameK == line.FirstNameK) 
                                && (x.LastNameK == line.LastNameK) 
                                && (x.HomeName == line.HomeName);
                        });

                        // 存在したら読み飛ばし
                        if(isExist)
                        {
                            log.Info($"{lineNum} 件目　同一選手情報が存在するため、読み飛ばし");
                            continue;
                        }

                        // 最大の選手IDを取得
                        int maxid = (oldPlayers.Count == 0) ? 1 : oldPlayers.Max(x => x.PlayerID) + 1;

                        // 未取り込みだったら取り込む
                        var info = container.Resolve<IPlayerInfo>();

                        // The ID is one more than the current maximum, or 1 when the table is
                        // empty. For example, stored IDs 3 and 7 give 8 to the first new record
                        // and then 9 to the next, because each saved player is added to
                        // oldPlayers.
                        info.PlayerID      = maxid;
                        info.FirstNameJ    = line.FirstNameJ;
                        info.LastNameJ     = line.LastNameJ;
                        info.FirstNameK    = line.FirstNameK;
                        info.LastNameK     = line.LastNameK;
                        info.HomeName      = line.HomeName;
                        info.HomeNameKana  = line.HomeNameKana;

                        // ClassID and Memo are not taken from the CSV, so they keep whatever
                        // values the resolved instance starts with.
                        SaveValue(info);

                        // Adding the new player keeps both the maximum-ID calculation and the
                        // duplicate check up to date, so a repeated record later in the same file
                        // is skipped.
                        oldPlayers.Add(info);
                        log.Info($"{lineNum} 件目　取り込み");
                    }
                }
                return true;
            }
            catch (CsvHelper.HeaderValidationException exp1)
            {
                log.Error(exp1);
                // Mismatched CSV headers become a column-error message with false.
                errMsg = Resources.CsvColumnError;
                return false;
            }
            catch (ArgumentException exp2)
            {
                log.Error(exp2);
                // ArgumentException, for example from an unknown encoding name, becomes a
                // read-error message with false.
                errMsg = Resources.FileReadError;
                return false;
            }
            catch (Exception exp)
            {
                log.Error(exp);
                // Any other failure is logged and rethrown unchanged.
                throw;
            }
            finally
            {
                // This also runs when a null path returns early, so the cursor is reset even
                // though it was never set.
                Consts.CursorsWait(false);
            }
        }

        /// <summary>
        /// 必要な選手数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetRequiredNumber()
        {
            // Individual play needs one player per team. In team play, each team needs MemberNum
            // players, for example 8 teams × 3 members = 24.
            int teamCount = BlockSettingMethod.TotalTeamCount();

            if (BaseInfo.GameType == GameType.Team)
            {
                teamCount = teamCount * BaseInfo.MemberNum;
            }
            return teamCount;
        }
    }
}
