using System.Data.SQLite;

namespace LMAppModels.Models.Database
{
    /// <summary>DB接続の各プロパティ</summary>
    public interface IDbCommon
    {
        /// <summary>ユーザーID</summary>
        public string UserId { get; set; }
        /// <summary>パスワード</summary>
        public string Passwd { get; set; }
        /// <summary>DB</summary>
        public string DataSource { get; set; }
    }
}
