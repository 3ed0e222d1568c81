/*
 * Manages the PlayerLank table, whose rows pair a class name with a point value. Unity injects the
 * dependencies, then Initialize sets the base-class fields the query helpers use. Reads come back
 * as a raw reader, a list, or an ObservableCollection that can carry two optional check callbacks.
 * Saving replaces the whole table: it truncates the table, clears the sequence and inserts the
 * collection in order. Deleting removes a single row by Id.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;

using Prism;

using Unity;
using Unity;

using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;

namespace LMAppModels.Methods
{
    /// <summary>
    /// PlayerLankMethodクラス
    /// プリンシブルクラス：PlayerLankInfo
    /// </summary>
    public class PlayerLankMethod : MethodBase, IPlayerLankMethod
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
            // Unity calls this after it injects the properties. Every query below needs tableName
            // and container, and they are set only here.
            log = Log;
            dbConnection = DbConnection;
            container = UnityContainer;
            tableName = "PlayerLank";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PlayerLankMethod()
        {

        }

        #region 取得
        /// <summary>
        /// データベースを開く
        /// ※ビューモデルで取得したデータをリストに保持しておき
        ///   その処理中にデータベースが開いたままだと落ちるため
        /// </summary>
        public void DatabaseOpen()
        {
            DbOpen();
        }

        /// <summary>
        /// すべてのデータを取得
        /// </summary>
        public SQLiteDataReader SelectAllData()
        {
            // Returns an open reader. The caller owns it and must dispose it, as GetPlayerLank
            // does.
            return SelectAll();
        }

        /// <summary>
        /// すべてのデータを取得・リスト返却
        /// </summary>
        public List<IPlayerLank> SelectAllData2List()
        {
            var rstList = new List<IPlayerLank>();

            // Reads everything into a list, so the reader is closed before the caller uses the
            // data.
            using (var sqlReader = SelectAll())
            {
                while (sqlReader.Read())
                {
                    rstList.Add(sqlReader.DataReaderConverter<IPlayerLank>(container));
                }
                return rstList;
            }
        }

        /// <summary>
        /// swissランク取得
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<IPlayerLank> GetPlayerLank(Func<string, int, bool> lankCheckFunc = null, Func<int, int, bool> pointCheckFunc = null)
        {
            // Both callbacks may be null. They are attached unchanged to every row, and the
            // collection is built from a finished list so it can be data-bound.
            try
            {
                // The reader is disposed when the method returns or throws.
                using SQLiteDataReader sqlReader = SelectAllData();

                List<IPlayerLank> playerLanks = new List<IPlayerLank>();
                while (sqlReader.Read())
                {
                    var data = sqlReader.DataReaderConverter<IPlayerLank>(container);
                    data.LankCheckFunc = lankCheckFunc;
                    data.PointCheckFunc = pointCheckFunc;
                    playerLanks.Add(data);
                }
                return new ObservableCollection<IPlayerLank>(playerLanks);
            }
            catch (Exception exp)
            {
                // Logged and rethrown so the caller still sees the failure.
                log.Error(exp);
                throw;
            }
        }

        /// <summary>
        /// ID指定でクラス名を取得
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetClassName(int id)
        {
            // The int id is written straight into the SQL text. With no match, the result is the
            // empty string. With several matches, the last row's ClassName wins.
            StringBuilder sb = new StringBuilder(512);
            sb.AppendLine($"select * from {tableName}");
            sb.AppendLine($"where id = {id}");

            string className = "";
            using (var sqlReader = SelectData(sb.ToString()))
            {
                while (sqlReader.Read())
                {
                    var data = sqlReader.DataReaderConverter<IPlayerLank>(container);
                    className = data.ClassName;
                }

                return className;
            }
        }

        #endregion

        #region 初期化
        /// <summary>
        /// クラス情報の初期化
        /// </summary>
        public int InitValue()
        {
            // Always returns 0 after truncating.
            TruncateTable();

            return 0;
        }
        #endregion

        #region 保存
        /// <summary>
        /// クラス情報をデータベースに保存(リスト保存)
        /// </summary>
        public void SaveValue(ObservableCollection<IPlayerLank> playerLanks)
        {
            // A null collection leaves the table unchanged, without clearing it first.
            if (playerLanks == null)
            {
                return;
            }

            try
            {
                // Order matters: truncate and clear the sequence, then insert. Afterwards the
                // table holds exactly the collection's rows, in the collection's order.
                log.Debug("Start");

                //データを削除
                InitValue();
                //シーケンス初期化
                SequenceClear();

                // Id is not in the column list, so only ClassName and Point come from the caller.
                var sql = "insert into " + tableName + @"
                         (ClassName, Point)
                         values(
                         @ClassName, @Point
                        )
                ";

                // The foreach casts each element to the concrete PlayerLank class. An element of
                // another IPlayerLank type throws InvalidCastException.
                foreach (PlayerLank swiss in playerLanks)
                {
                    var para = new[]
                    {
                        new SQLiteParameter("@ClassName"    , swiss.ClassName),
                        new SQLiteParameter("@Point"        , swiss.Point)
                    };

                    ExecQuery(sql, para);
                }
                log.Debug("End");
            }
            catch (Exception exp)
            {
                // Only the message is logged, then the exception is rethrown.
                log.Error(exp.Message);
                throw;
            }
        }
        #endregion

        #region 削除
        /// <summary>
        /// クラス情報をデータベースから削除(1件の削除)
        /// </summary>
        public bool DeleteValue(IPlayerLank playerLank)
        {
            // A null argument counts as success and deletes nothing.
            if (playerLank == null)
            {
                return true;
            }

            try
            {
                StringBuilder queryString = new StringBuilder(128);
                queryString.AppendLine($"delete from {tableName}");
                queryString.AppendLine("where 1 = 1");
                queryString.AppendLine("  and Id = @Id");

                var para = new[]
                {
                    new SQLiteParameter("@Id"       , playerLank.ID)
                };

                // Deletes by Id only, and still returns true when no row matched.
                ExecQuery(queryString.ToString(), para);

                return true;
            }
            catch (Exception exp)
            {
                log.Error(exp);
                throw;
            }
        }
        #endregion
    }
}
