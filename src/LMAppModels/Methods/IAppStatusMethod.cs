using LMAppModels.Models;
using System.Data.SQLite;

namespace LMAppModels.Methods
{
    public interface IAppStatusMethod
    {
        /// <summary>
        /// アプリケーションステータス取得メソッド
        /// </summary>
        /// <param name="appStatus"></param>
        public void GetValue(IAppStatus appStatus);
        /// <summary>
        /// アプリケーションステータスデータ取得
        /// </summary>
        public SQLiteDataReader SelectAllData();
        /// <summary>
        /// アプリケーションステータス変更メソッド
        /// </summary>
        /// <param name="appStatus"></param>
        public void SetValue(IAppStatus appStatus);
        /// <summary>
        /// Sets up application status storage.
        /// </summary>
        public void Init();
        /// <summary>
        /// DBClose
        /// </summary>
        public void DbClose();
        /// <summary>
        /// DbOpen
        /// </summary>
        public void DbOpen();
    }
}
