using System.Data.SQLite;

namespace LMAppModels.Models.Database
{
    /// <summary>DB操作に伴う各処理を実行する</summary>
    public interface IDbConnection
    {
        /// <summary>データベースに接続する</summary>
        void Open();
        /// <summary>データベース接続を解放する</summary>
        void Close();
        /// <summary>データベース接続を解放する</summary>
        void Dispose();
        /// <summary>SQLを実行し、データを取得する</summary>
        SQLiteDataReader SelectData(string sql);
        /// <summary>SQLを実行し、データを取得する</summary>
        SQLiteDataReader SelectData(string sql, SQLiteParameter[] parameters);
        /// <summary>SQLを実行し、影響を受けた行数を取得する</summary>
        int ExecQuery(string sql);
        /// <summary>SQLを実行し、影響を受けた行数を取得する</summary>
        int ExecQuery(string sql, SQLiteParameter[] parameters);
        /// <summary>DBファイルを作成する</summary>
        (bool Result, string ErrMsg) DbCreate(string path, string createTable);
        /// <summary>DB構成を更新する</summary>
        (bool Result, string ErrMsg) DbAlter(string alterTable);

        /// <summary>トランザクションを開始する</summary>
        void BeginTransaction();
        /// <summary>変更を保存する</summary>
        void Commit();
        /// <summary>変更を取消する</summary>
        void RollBack();
    }
}
