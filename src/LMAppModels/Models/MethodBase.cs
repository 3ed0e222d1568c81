/*
 * Provides shared data-access methods for SQLite tables, passing SQL and parameters on to an
 * IDbConnection. The fields are internal and not set here; code in the same assembly must assign
 * dbConnection and, for the table-wide methods, tableName before these methods are called. The
 * expected order is DbOpen, then queries, then DbClose. The try/catch blocks rethrow unchanged, so
 * every exception reaches the caller as it was thrown.
 */
using LMAppModels.Models.Database;
using log4net;
using System;
using System.Data.SQLite;
using System.Globalization;
using Unity;

namespace LMAppModels.Models
{
    /// <summary>
    /// 基底メソッドクラス
    /// </summary>
    public class MethodBase : IMethodBase
    {
        internal ILog log;
        /// <summary>
        /// Shared by every method here; none of them open or close it, except DbOpen and DbClose.
        /// </summary>
        internal IDbConnection dbConnection;
        internal IUnityContainer container;
        /// <summary>
        /// Name of the table that TruncateTable, SequenceClear and SelectAll work on; it is put
        /// straight into their SQL text.
        /// </summary>
        internal string tableName;

        public void DbOpen()
        {
            try
            {
                dbConnection.Open();
            }
            catch
            {
                throw;
            }
        }

        public void DbClose()
        {
            dbConnection.Close();
        }

        /// <summary>
        /// テーブルクリアメソッド
        /// </summary>
        public void TruncateTable()
        {
            try
            {
                // Deletes every row but keeps the table; AUTOINCREMENT numbering carries on unless
                // SequenceClear is also called.
                string sql = "delete from " + tableName + ";";
                dbConnection.ExecQuery(sql);
            }
            catch
            {
                throw;
            }
        }

        public void SequenceClear()
        {
            try
            {
                // In SQLite, sqlite_sequence keeps the last AUTOINCREMENT value for each table;
                // deleting this table's row makes new IDs start from 1 again.
                string sql = "delete from sqlite_sequence where name=@name;";
                dbConnection.ExecQuery(sql, new[] { new SQLiteParameter("@name", tableName) });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an open reader; the caller must read and dispose it while the connection is
        /// still open.
        /// </summary>
        public SQLiteDataReader SelectAll()
        {
            string sql = "select * from " + tableName;
            try
            {
                return dbConnection.SelectData(sql);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes raw SQL through unchanged; the returned reader belongs to the caller.
        /// </summary>
        public SQLiteDataReader SelectData(string sql)
        {
            try
            {
                return dbConnection.SelectData(sql);
            }
            catch
            {
                throw;
            }
        }

        public SQLiteDataReader SelectData(string sql, SQLiteParameter[] param)
        {
            try
            {
                return dbConnection.SelectData(sql, param);
            }
            catch
            {
                throw;
            }
        }

        public void ExecQuery(string sql)
        {
            try
            {
                dbConnection.ExecQuery(sql);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void ExecQuery(string sql, SQLiteParameter[] param)
        {
            try
            {
                dbConnection.ExecQuery(sql, param);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 件数取得メソッド（残り件数画面表示用のみ）
        /// </summary>
        /// <param name="sql">実行するSQL</param>
        /// <param name="param">パラメーター</param>
        /// <returns></returns>
        public int SelectCount(string sql, SQLiteParameter[] param)
        {
            try
            {
                int res = 0;
                // The reader is disposed when the method returns, unlike in the Select methods
                // above.
                using var dataReader = dbConnection.SelectData(sql, param);
                while (dataReader.Read())
                {
                    // Reads the column aliased "cnt"; if several rows come back, the last one
                    // wins, and no rows leaves the result at 0.
                    res = int.Parse(dataReader["cnt"].ToString(), CultureInfo.CurrentCulture);
                }
                return res;
            }
            catch
            {
                throw;
            }
        }
    }
}
