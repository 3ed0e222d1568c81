using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_homeinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface IHomeInfoMethod
    {
        /// <summary>所属情報を取得する</summary>
        /// <returns>所属情報</returns>
        List<IHomeInfo> GetHomeInfo();

        /// <summary>所属情報を取得する</summary>
        /// <param name="homeID">所属ID</param>
        /// <returns>所属情報</returns>
        IHomeInfo GetHomeInfo(int homeID);

        /// <summary>所属情報を初期化する</summary>
        void Init();

        /// <summary>所属情報を登録する</summary>
        /// <param name="homeInfo">所属情報</param>
        void SaveValue(IHomeInfo homeInfo);

        /// <summary>所属情報を削除する</summary>
        /// <param name="homeInfo">所属情報</param>
        void DeleteValue(IHomeInfo homeInfo);
    }
}
