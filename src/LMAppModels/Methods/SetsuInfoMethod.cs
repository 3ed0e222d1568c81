/*
 * Keeps the SetsuInfo table, a fixed grid of pattern (Ptn) and setsu numbers, each with a UseFlag.
 * Init rebuilds the grid as 2 patterns × 13 setsu, all marked NotUse. Clear deletes one pattern
 * and calls Init(ptn) to rebuild its 13 rows. SaveValue only changes UseFlag on rows that already
 * exist, so the grid must be built before flags are saved. Unity injects the dependencies and then
 * calls Initialize, which sets the fields every query uses.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;
using Unity;
using log4net;

namespace LMAppModels.Methods
{
    /// <summary>
    /// SetsuInfoMethodクラス
    /// プリンシブルクラス：SetsuInfo
    /// </summary>
    public class SetsuInfoMethod : MethodBase, ISetsuInfoMethod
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
        /// 初期化.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Runs after property injection. Until it does, tableName and container are unset for
            // the queries below.
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;
            tableName = "SetsuInfo";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SetsuInfoMethod()
        {
        }

        #region 取得

        /// <summary>
        /// プリンシブルのリストを取得
        /// </summary>
        /// <returns></returns>
        public List<ISetsuInfoDisp> GetSetsuInfo()
        {
            var rstList = new List<ISetsuInfoDisp>();

            // Sorting by Ptn and then Setsu returns the grid pattern by pattern in setsu order.
            var sql = @"select * from " + tableName + @"
                         order by Ptn, Setsu
            ";

            using (var reader = SelectData(sql))
            {
                while (reader.Read())
                {
                    rstList.Add(reader.DataReaderConverter<ISetsuInfoDisp>(container));
                }
                return rstList;
            }
        }
        #endregion

        #region 保存

        /// <summary>
        /// プリンシブルを保存
        /// </summary>
        /// <returns></returns>
        public void SaveValue(ISetsuInfo setsuInfo)
        {
            if (setsuInfo == null)
            {
                return;
            }

            // Only UseFlag changes, and the row is matched by Ptn and Setsu. If no row exists, the
            // update affects nothing and no row is added.
            var sql = @"update " + tableName + @"
                         set UseFlag = @UseFlag
                         where 1 = 1
                           and Ptn = @Ptn
                           and Setsu = @Setsu
            ";

            // UseFlag is stored as its enum's integer value.
            var para = new[]
            {
                new SQLiteParameter("@Ptn"              , setsuInfo.Ptn)     ,
                new SQLiteParameter("@Setsu"            , setsuInfo.Setsu)   ,
                new SQLiteParameter("@UseFlag"          , (int)setsuInfo.UseFlag)
            };

            ExecQuery(sql, para);

            return;
        }
        #endregion

        /// <summary>
        /// 指定面のデータをクリアする(yy分面での初期化用)
        /// </summary>
        /// <param name="ptn"></param>
        public void Clear(int ptn)
        {
            // Only the given pattern is removed, and the rows are recreated below with NotUse.
            var sql = @"delete from " + tableName + @"
                        where 1 = 1
                          and Ptn = @Ptn
            ";

            var para = new[]
            {
                new SQLiteParameter("@Ptn"              , ptn)
            };

            ExecQuery(sql, para);

            // Rebuilding right after the delete keeps the pattern's 13 rows present.
            Init(ptn);
        }

        #region 初期化
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            //データを削除
            TruncateTable();

            //新規に再インサート
            var sql = @"insert into " + tableName + @"
                         values(
                            @Ptn,
                            @Setsu,
                            @UseFlag
                         )
            ";

            // The insert has no column list, so the values fill the table's columns in order,
            // which assumes exactly three columns: Ptn, Setsu, UseFlag.
            int useFlag = (int)SetsuUseFlagType.NotUse;

            // Two patterns × 13 setsu gives 26 rows, for example (1,1)…(1,13) and then
            // (2,1)…(2,13).
            for (int ptn = 1; ptn <= 2; ptn++)
            {
                for (int setsu = 1; setsu <= 13; setsu++)
                {
                    var para = new[]
                    {
                        new SQLiteParameter("@Ptn"      , ptn),
                        new SQLiteParameter("@Setsu"    , setsu),
                        new SQLiteParameter("@UseFlag"  , useFlag)
                    };

                    ExecQuery(sql, para);
                }
            }
        }

        /// <summary>
        /// 指定面を初期化
        /// </summary>
        /// <param name="ptn"></param>
        public void Init(int ptn)
        {
            //新規に再インサート
            var sql = @"insert into " + tableName + @"
                         values(
                            @Ptn,
                            @Setsu,
                            @UseFlag
                         )
            ";

            int useFlag = (int)SetsuUseFlagType.NotUse;

            // Nothing is deleted first. Clear does the delete before calling this.
            for (int setsu = 1; setsu <= 13; setsu++)
            {
                var para = new[]
                {
                        new SQLiteParameter("@Ptn"      , ptn),
                        new SQLiteParameter("@Setsu"    , setsu),
                        new SQLiteParameter("@UseFlag"  , useFlag)
                    };

                ExecQuery(sql, para);
            }
        }
        #endregion
    }
}
