using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_baseinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface IBaseInfoMethod
    {
        /// <summary>ベース情報を取得する</summary>
        /// <param name="baseInfo">ベース情報</param>
        void GetBaseInfo(IBaseInfo baseInfo);
        /// <summary>ベース情報を登録する</summary>
        /// <param name="baseInfo">ベース情報</param>
        void SaveValue(IBaseInfo baseInfo);
        /// <summary>初期化</summary>
        void Init();
    }
}
