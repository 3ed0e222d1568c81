using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_version」テーブルを操作するクラスのインターフェース</summary>
    public interface IVersionMethod
    {
        /// <summary>バージョン情報を取得する</summary>
        /// <returns>バージョン情報</returns>
        IVersion GetVersion();
        /// <summary>DBのバージョンを確認する</summary>
        /// <param name="ver">アプリのバージョン</param>
        /// <returns>成功:true,失敗:false</returns>
        bool DbVersionCheckBefore(string ver);
        /// <summary>初期化</summary>
        void Init();
    }
}
