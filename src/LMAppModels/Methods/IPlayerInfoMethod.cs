using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_playerinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface IPlayerInfoMethod
    {
        /// <summary>選手情報を取得する</summary>
        /// <returns>選手情報</returns>
        List<IPlayerInfo> GetPlayerInfos();

        /// <summary>選手情報を取得する</summary>
        /// <returns>選手情報</returns>
        List<T> GetPlayerInfos<T>();

        /// <summary>選手情報を取得する</summary>
        /// <param name="playerID">選手ID</param>
        /// <returns>選手情報</returns>
        IPlayerInfo GetPlayerInfo(int playerID);

        /// <summary>選手情報を取得する</summary>
        /// <param name="homeID">所属ID</param>
        /// <returns>選手情報</returns>
        List<IPlayerInfo> GetPlayerInfos(int homeID);

        /// <summary>選手情報を削除する</summary>
        /// <param name="playerInfo">選手情報</param>
        void DeleteValue(IPlayerInfo playerInfo);

        /// <summary>選手情報を初期化する</summary>
        void Init();

        /// <summary>選手数を返す</summary>
        /// <returns>選手数</returns>
        int PlayerCount();

        /// <summary>選手情報を登録する</summary>
        /// <param name="playerInfo">選手情報</param>
        void SaveValue(IPlayerInfo playerInfo);

        /// <summary>選手情報をCSVに出力する</summary>
        /// <param name="filePath">登録ファイルパス</param>
        /// <returns>成功:true, 失敗:false</returns>
        bool CsvOutput(string filePath);

        /// <summary>選手情報をCSVから登録する</summary>
        /// <param name="filePath">登録ファイルパス</param>
        /// <param name="errMsg">エラーメッセージ</param>
        /// <returns>成功:true, 失敗:false</returns>
        bool CsvInput(string filePath, ref string errMsg);

        /// <summary>必要選手数を返却する</summary>
        /// <returns>必要選手数</returns>
        int GetRequiredNumber();
    }
}
