using LMAppModels.Models;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace LMAppModels.Methods
{
    /// <summary>選手ランキング情報を操作するクラスのインターフェース</summary>
    public interface IPlayerLankMethod
    {
        /// <summary>重複ランクへの値設定</summary>
        /// <returns>値設定カウント数</returns>
        int InitValue();

        /// <summary>選手ランキング情報を登録する</summary>
        /// <param name="playerLanks">選手ランキング情報</param>
        void SaveValue(ObservableCollection<IPlayerLank> playerLanks);

        /// <summary>データベースを開く</summary>
        void DatabaseOpen();

        /// <summary>選手ランキング情報を全件取得する</summary>
        SQLiteDataReader SelectAllData();

        /// <summary>選手ランキング情報を取得する</summary>
        /// <param name="lankCheckFunc">ランクの存在チェックを行う関数</param>
        /// <param name="pointCheckFunc">ポイントの存在チェックを行う関数</param>
        ObservableCollection<IPlayerLank> GetPlayerLank(Func<string, int, bool>? lankCheckFunc = null, Func<int, int, bool>? pointCheckFunc = null);

        /// <summary>ランキング名を取得する</summary>
        /// <param name="id">ID</param>
        string GetClassName(int id);

        /// <summary>選手ランキング情報を取得する</summary>
        List<IPlayerLank> SelectAllData2List();

        /// <summary>選手ランキング情報を削除する</summary>
        /// <param name="playerLank">選手ランキング情報</param>
        bool DeleteValue(IPlayerLank playerLank);
    }
}
