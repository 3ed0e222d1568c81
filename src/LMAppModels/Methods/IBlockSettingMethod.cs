using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_blocksetting」テーブルを操作するクラスのインターフェース</summary>
    public interface IBlockSettingMethod
    {
        /// <summary>ブロック設定情報を取得する</summary>
        /// <returns>ブロック設定情報</returns>
        List<IBlockSetting> GetBlockSettings();

        /// <summary>ブロック設定情報を初期化する</summary>
        void Init();

        /// <summary>ブロック設定情報を登録する</summary>
        /// <param name="blockSetting">ブロック設定情報</param>
        void SaveValue(IBlockSetting blockSetting);

        /// <summary>総チーム数を返却する</summary>
        /// <returns>総チーム数</returns>
        int TotalTeamCount();
    }
}
