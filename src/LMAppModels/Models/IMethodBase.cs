using System.Data.SQLite;

namespace LMAppModels.Models
{
    /// <summary>SQL実行の各実装</summary>
    public interface IMethodBase
    {
        /// <summary>データベースとの接続状態を閉じる</summary>
        void DbClose();
        /// <summary>データベースと接続する</summary>
        void DbOpen();
        /// <summary>SQLを実行する</summary>
        /// <param name="sql">実行するSQL</param>
        void ExecQuery(string sql);
        /// <summary>SQLを実行する</summary>
        /// <param name="sql">実行するSQL</param>
        /// <param name="param">パラメータ</param>
        void ExecQuery(string sql, SQLiteParameter[]? param);
        /// <summary>SQLを実行し、結果を取得する</summary>
        /// <param name="sql">実行するSQL</param>
        /// <returns>SQLの結果データ</returns>
        SQLiteDataReader SelectData(string sql);
        /// <summary>SQLを実行し、結果を取得する</summary>
        /// <param name="sql">実行するSQL</param>
        /// <param name="param">パラメータ</param>
        /// <returns>SQLの結果データ</returns>
        SQLiteDataReader SelectData(string sql, SQLiteParameter[] param);
        /// <summary>テーブルの内容を全て取得し、結果を取得する</summary>
        /// <returns>SQLの結果データ</returns>
        SQLiteDataReader SelectAll();
        /// <summary>SQLを実行し、影響を受けた行数を取得する</summary>
        /// <param name="sql">実行するSQL</param>
        /// <param name="param">パラメータ</param>
        /// <returns>SQLを実行し、影響を受けた行数</returns>
        int SelectCount(string sql, SQLiteParameter[] param);
        /// <summary>シーケンスのクリア</summary>
        void SequenceClear();
        /// <summary>テーブルの内容を全て削除する</summary>
        void TruncateTable();

    }
}
