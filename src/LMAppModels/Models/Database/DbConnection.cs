using System.Data.SQLite;
using LMAppModels.Properties;
using log4net;
using Prism.Ioc;
using Unity;
using MyLog4Net.Extentions;

namespace LMAppModels.Models.Database
{

    /// <summary>
    /// DB Connectionクラス
    /// </summary>
    public class DbConnection : IDbConnection, IDisposable
    {
        /// <summary>
        /// SQLiteConnection
        /// </summary>
        private SQLiteConnection connection = null;

        /// <summary>
        /// SQLiteCommand
        /// </summary>
        private SQLiteCommand command = null;

        /// <summary>
        /// SQLiteTransaction
        /// </summary>
        private SQLiteTransaction transaction = null;

        /// <summary>
        /// Open済みかのフラグ
        /// </summary>
        private bool dbOpened = false;

        /// <summary>
        /// DbCommon
        /// </summary>
        [Dependency]
        public IDbCommon DbCommon { get; set; }

        /// <summary>
        /// Log
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DbConnection()
        {
        }

        /// <summary>
        /// OpenDBします
        /// </summary>
        public void Open()
        {
            // Once dbOpened is set, further Open calls return at once until Close clears the flag.
            if (dbOpened == true)
            {
                return;
            }

            try
            {
                // Only SQLiteException is logged before being rethrown. Any failure leaves
                // dbOpened false, so the next query tries to open again.
                connection = InitializeSQLiteConnection(DbCommon);

                dbOpened = true;

                Log.Info("DB Open");
            }
            catch (SQLiteException e)
            {
                Log.Error(e.Message);
                throw;
            }
        }

        /// <summary>
        /// SQLiteConnectionを初期化します
        /// </summary>
        /// <param name="dbCommon">DbCommon</param>
        private static SQLiteConnection InitializeSQLiteConnection(IDbCommon dbCommon)
        {
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbCommon.DataSource);
            conn.Open();

            string password = dbCommon.Passwd;

            using SQLiteCommand command = conn.CreateCommand();
            command.CommandText = "SELECT quote($password);";

            command.Parameters.AddWithValue("$password", password);
            string quotedPassword = (string)command.ExecuteScalar();
            command.CommandText = "PRAGMA key = " + quotedPassword;
            command.Parameters.Clear();
            command.ExecuteNonQuery();

            return conn;
        }

        /// <summary>
        /// DBにパスワードを設定する
        /// </summary>
        /// <param name="dbCommon">DbCommon</param>
        static private void SetPassword(IDbCommon dbCommon)
        {
            // 接続を開く
            using SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbCommon.DataSource);
            conn.Open();

            string password = dbCommon.Passwd;

            // パスワードを変更するSQL文を実行
            using SQLiteCommand command = conn.CreateCommand();
            command.CommandText = "SELECT quote($password);";

            command.Parameters.AddWithValue("$password", password);
            string quotedPassword = (string)command.ExecuteScalar();
            command.CommandText = "PRAGMA rekey = " + quotedPassword;
            command.Parameters.Clear();
            command.ExecuteNonQuery();

            // 接続を閉じる
            conn.Close();
        }

        /// <summary>
        /// DBのConnectionをCloseする
        /// </summary>
        public void Close()
        {
            // After this, dbOpened is false, so the next ExecQuery or SelectData reopens and
            // rekeys the connection.
            connection?.Close();
            connection?.Dispose();
            connection = null;

            command?.Dispose();
            command = null;

            dbOpened = false;

            Log.Info("DB Close");
        }

        /// <summary>
        /// トランザクションを開始する
        /// </summary>
        public void BeginTransaction()
        {
            // With no open connection the transaction is null, and Commit and RollBack then do
            // nothing.
            transaction = connection?.BeginTransaction();
        }
        /// <summary>
        /// トランザクションをCommitする
        /// </summary>
        public void Commit()
        {
            transaction?.Commit();
        }
        /// <summary>
        /// トランザクションをRollBackする
        /// </summary>
        public void RollBack()
        {
            transaction?.Rollback();
        }

        /// <summary>
        /// INSERT/UPDATE/DELETE文を実行する
        /// </summary>
        /// <param name="sql">実行するクエリ</param>
        public int ExecQuery(string sql)
        {
            try
            {
                // The first query opens the connection, so callers need not call Open.
                if (dbOpened == false)
                {
                    Open();
                }
                Log.OutputSQL(sql);

                // Each call disposes the previous command and replaces the shared command field;
                // Close or Dispose disposes the most recent one. A reader still open on the previous
                // command stays readable until it is disposed.
                command?.Dispose();
                command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                Log.OutputException("ExecQuery Error", e.Message);
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// INSERT/UPDATE/DELETE文を実行する
        /// </summary>
        /// <param name="sql">実行するクエリ</param>
        /// <param name="parameters">クエリに紐づくパラメータ</param>
        public int ExecQuery(string sql, SQLiteParameter[] parameters)
        {
            try
            {
                // This overload logs before opening, while the one above opens first.
                Log.OutputSQL(sql, parameters);
                if (dbOpened == false)
                {
                    Open();
                }

                command?.Dispose();
                command = connection.CreateCommand();
                command.CommandText = sql;
                command.Parameters.Clear();
                command.Parameters.AddRange(parameters);
                return command.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                Log.OutputException("ExecQuery(2) Error", e.Message);
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// SELECT文を実行する
        /// </summary>
        /// <param name="sql">実行するクエリ</param>
        /// <returns>SQLiteDataReader</returns>
        public SQLiteDataReader SelectData(string sql)
        {
            try
            {
                Log.OutputSQL(sql);
                if (dbOpened == false)
                {
                    Open();
                }
                command?.Dispose();
                command = connection.CreateCommand();
                command.CommandText = sql;
                // The returned reader runs on the shared command. The caller must read and dispose
                // it, and the next query replaces that command.
                return command.ExecuteReader();
            }
            catch (SQLiteException e)
            {
                Log.OutputException("SelectData Error", e.Message);
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// SELECT文を実行する
        /// </summary>
        /// <param name="sql">実行するクエリ</param>
        /// <param name="parameters">クエリに紐づくパラメータ</param>
        /// <returns>SQLiteDataReader</returns>
        public SQLiteDataReader SelectData(string sql, SQLiteParameter[] parameters)
        {
            try
            {
                Log.OutputSQL(sql, parameters);
                if (dbOpened == false)
                {
                    Open();
                }
                command?.Dispose();
                command = connection.CreateCommand();
                command.CommandText = sql;

                command.Parameters.Clear();
                // A null parameters array is accepted here and runs the SQL without bound values.
                if (parameters != null)
                {
                    command.Parameters.AddRange(parameters);
                }

                return command.ExecuteReader();
            }
            catch (SQLiteException e)
            {
                Log.OutputException("SelectData(2) Error", e.Message);
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// DBファイルを新規作成して指定の情報でTABLEを作成する
        /// </summary>
        /// <param name="path">DBファイルのフルパス</param>
        /// <param name="createTable">作成するTABLE情報</param>
        public (bool, string) DbCreate(string path, string createTable)
        {
            try
            {
                // Read only 確認
                if ((File.GetAttributes(Path.GetDirectoryName(path)) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    return (false, Resources.DirectoryReadOnly);
                }

                // Closing first releases any connection to the current file before a new one is
                // created.
                Close();
                SQLiteConnection.CreateFile(path);  // 新規DBの作成
                // SetPassword and the following ExecQuery both open DbCommon.DataSource, not path.
                // The new file only gets the key and the tables when both name the same file.
                SetPassword(DbCommon);  // 新規DBにパスワードを設定する
                ExecQuery(createTable);
                return (true , string.Format(Resources.DataFileCreateInfo, path));
            }
            catch (SQLiteException e)
            {
                // Only SQLiteException becomes a failure result, and other exceptions propagate.
                // The finally block closes the connection either way.
                Log.Error(e);
                return (false, Resources.DataFileCreateErr);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// DBファイルのTABLEに変更を加える
        /// </summary>
        /// <param name="alterTable">指定の情報でALTER</param>
        public (bool, string) DbAlter(string alterTable)
        {
            try
            {
                // The connection stays open afterwards, unlike DbCreate.
                ExecQuery(alterTable);
                return (true, string.Format(Resources.DataFileAlterInfo, DbCommon.DataSource));
            }
            catch (SQLiteException e)
            {
                Log.Error(e);
                return (false, Resources.DataFileAlterErr);
            }
        }

        /// <summary>
        /// DatabaseConnectionリソースの解放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// DatabaseConnectionリソースの解放
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Everything is released only on the disposing path. A call with false releases
            // nothing.
            if (disposing == true)
            {
                command?.Dispose();
                command = null;

                connection?.Close();
                connection?.Dispose();
                connection = null;

                // The transaction is disposed after its connection has already been closed.
                transaction?.Dispose();
                transaction = null;

                Log.Info("DB Connection Dispose");
            }
        }


    }
}
