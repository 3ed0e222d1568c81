using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_classinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface IClassInfoMethod
    {
        /// <summary>ランキング設定情報を取得する</summary>
        /// <returns>ランキング設定情報</returns>
        List<IClassInfo> GetClassInfo();

        /// <summary>ランキング設定情報を取得する</summary>
        /// <param name="classID">ランキングID</param>
        /// <returns>ランキング設定情報</returns>
        IClassInfo GetClassInfo(int classID);

        /// <summary>ランキング設定情報を初期化する</summary>
        void Init();

        /// <summary>ランキング設定情報を登録する</summary>
        /// <param name="classInfo">ランキング設定情報</param>
        void SaveValue(IClassInfo classInfo);
    }
}
