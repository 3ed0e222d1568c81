using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_setsuinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface ISetsuInfoMethod
    {
        /// <summary>節情報を取得する</summary>
        List<ISetsuInfoDisp> GetSetsuInfo();

        /// <summary>初期化</summary>
        void Init();

        /// <summary>節情報を登録する</summary>
        /// <param name="setsuInfo">節情報</param>
        void SaveValue(ISetsuInfo setsuInfo);

        /// <summary>節情報を全削除する</summary>
        /// <param name="ptn">パターン番号</param>
        void Clear(int ptn);
    }
}
